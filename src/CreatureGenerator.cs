/*
 * Spawns creatures at random points in the area, either on a repeating timer or one per frame
 * through the genCreatures coroutine, and keeps the live ones in a list. Removing one that leaves
 * the list empty raises OnEmptyGenedChar. The timer starts in Start at GameController's
 * normalModeGenSec, which relies on GameController having run Awake; updateGenCreature replaces
 * the rate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Places creatures at random in an area at a repeating interval, and tells when the field empties.
/// </summary>
public class CreatureGenerator : MonoBehaviour 
{
	public static System.Action OnEmptyGenedChar;

	// Corners of the area creatures are placed in.
	public Vector3 v_areaMin;
	public Vector3 v_areaMax;

	private List<CreaturesResponseController> l_creature = new List<CreaturesResponseController>();

	private static CreatureGenerator _Instance;

	void Awake()
	{
		_Instance = this;
	}

	void Start()
	{
		updateGenCreature( GameController.GetInstance().normalModeGenSec );
	}

	public static CreatureGenerator GetInstance()
	{
		return _Instance;
	}

	public void updateGenCreature( float sec )
	{
		// Cancelling first keeps a second call from adding another repeating timer beside the
		// first.
		CancelInvoke( "genCreature" );
		InvokeRepeating( "genCreature", sec, sec );
	}

	public IEnumerator genCreatures( int count )
	{
		for( int i=0; i<count; i++ )
		{
			genCreature();
			yield return null;
		}
	}

	private void genCreature()
	{
		GameObject go = new GameObject( "Creature" );
		go.transform.localPosition = new Vector3( Random.Range( v_areaMin.x, v_areaMax.x ), Random.Range( v_areaMin.y, v_areaMax.y ), Random.Range( v_areaMin.z, v_areaMax.z ) );
		l_creature.Add( go.AddComponent<CreaturesResponseController>() );
	}

	public void removeCreature( CreaturesResponseController c )
	{
		l_creature.Remove( c );

		if( l_creature.Count == 0 && OnEmptyGenedChar != null )
		{
			OnEmptyGenedChar.Invoke();
		}
	}
}
