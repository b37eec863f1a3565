/*
 * Plays experience-gain effects when a creature absorb finishes. Each absorb position takes the
 * front ExpEff from a free list, and endExp returns it to that list. When trans_vfx_end is set, a
 * pooled tween also flies from the absorb point to that transform, and only on arrival does it
 * refresh the experience bar. Level-ups kill any flights still pending. Because Awake sets
 * b_updateExpFromVFX on the bar, the bar waits for these flights instead of reacting to every
 * add-exp event.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;

public class ExpEffViewController : MonoBehaviour 
{
	public Transform t_slot;

	/// <summary>
	/// Free-effect queue. showExp takes from the front and endExp appends to the back, so effects
	/// are reused in turn; getRef can rebuild it from t_slot's children.
	/// </summary>
	public List<ExpEff> ee_expSlot;

	/// <summary>
	/// Added to the absorb position. The start offset places both the ExpEff start and the pooled
	/// tween; the end offset is used only for the ExpEff end point.
	/// </summary>
	public Vector3 v_offsetStart;
	public Vector3 v_offsetEnd;

	[Space( 50 )]
	public ExpViewController expViewController;
	

	public Transform trans_vfx_end;
	public List<UITweenerAnimation> pool_vfx;
	/// <summary>
	/// Next pool entry to reuse. It wraps modulo the pool size, so with 3 entries the order is 0,
	/// 1, 2, 0.
	/// </summary>
	public int index_pool_vfx;


	/// <summary>
	/// Sequences started by showExp, kept so onLevelUp can kill the ones still running.
	/// </summary>
	private List<Sequence> l_seq = new List<Sequence>();

	private static ExpEffViewController _Instance;

	void Awake()
	{
		// Only one instance survives. An extra one destroys its whole GameObject at once and
		// returns before subscribing to any events.
		if( FindObjectsOfType( typeof(ExpEffViewController) ).Length > 1 )
		{
			Debug.LogWarning( "More than 1 ExpEffViewController. Destroy" );
			DestroyImmediate( gameObject );
			return;
		}

		_Instance = this;

		addListener();

		// With both set, the bar skips its own add-exp update and is refreshed by the flight
		// callback in showExp, so it fills as the effect lands.
		if( expViewController != null && trans_vfx_end != null )
		{
			expViewController.b_updateExpFromVFX = true;
		}

	}


	private void addListener()
	{
		CreaturesResponseController.OnFinishAbsorb += onFinishAbsorb;
		GameController.OnLevelUp += onLevelUp;
	}

	private void removeListener()
	{
		CreaturesResponseController.OnFinishAbsorb -= onFinishAbsorb;
		GameController.OnLevelUp -= onLevelUp;
	}

	void OnDestroy()
	{
		removeListener();
	}

	void onFinishAbsorb( Vector3 v )
	{
		showExp( v );
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void showExp( Vector3 v )
	{


		// When every effect is in use, the text effect is skipped for this absorb, but the pooled
		// tween below still runs.
		if( ee_expSlot.Count > 0 )
		{
			Vector3 start = new Vector3( v.x + v_offsetStart.x, v.y + v_offsetStart.y, v.z + v_offsetStart.z );
			Vector3 end = new Vector3( v.x + v_offsetEnd.x, v.y + v_offsetEnd.y, v.z + v_offsetEnd.z );

			ee_expSlot[0].showExpEff ( start, end );
			ee_expSlot.RemoveAt( 0 );
		}

		if( trans_vfx_end != null )
		{
			// The local position is set first and then read back as a world position, so the
			// tween's from matches worldSpace = true and trans_vfx_end.position.
			UITweenerAnimation anim = pool_vfx[index_pool_vfx];
			anim.transform.localPosition = new Vector3 ( v.x + v_offsetStart.x, v.y + v_offsetStart.y, v.z + v_offsetStart.z );
			TweenPositionVariant tpv = anim.GetComponent<TweenPositionVariant> ();
            tpv.worldSpace = true;
			tpv.from = anim.transform.position;
			tpv.to = trans_vfx_end.position;

			index_pool_vfx = (index_pool_vfx + 1) % pool_vfx.Count;

			// Values are captured now rather than when the tween ends, so the bar shows this
			// absorb's totals even if more experience arrives during the flight.
			int exp = GameController.GetCurrentExp();
			int requireExp = GameController.GetCurrentLvRequireExp();

            // Runs in order: activate the object, play its tween to completion, then animate the
            // bar (false means not immediate).
            l_seq.Add ( DOTween.Sequence()
                .AppendCallback(()=>{
                    anim.gameObject.SetActive (true);
                })
                .Append( DOTweenUtil.DOPlayTweenAnimation ( anim, "Play" ) )
                .AppendCallback( ()=>{
                    expViewController.updateExpState (exp, requireExp, false);
                }) 
            );
		}

	}

    private void onLevelUp(int lv)
    {
        // Kills every still-active flight so pre-level values can't overwrite the bar that
        // ExpViewController snaps on level-up. The list is cleared either way.
        for (int i = 0; i < l_seq.Count; i++)
        {
            if (l_seq[i] != null && l_seq[i].IsActive())
            {
                l_seq[i].Kill();
            }
        }
        l_seq.Clear();
    }

	/// <summary>
	/// Puts an effect back at the end of the free queue. Adding one that is already queued gives it
	/// two entries.
	/// </summary>
	public void endExp( ExpEff ee )
	{
		ee_expSlot.Add ( ee );
	}

	[ContextMenu("Get Ref")]
	public void getRef()
	{
		// Context-menu helper. It replaces the queue with the ExpEff components under t_slot; the
		// default overload skips inactive objects.
		ExpEff[] ees = t_slot.GetComponentsInChildren<ExpEff>();
		ee_expSlot = new List<ExpEff>();

		for( int i=0; i<ees.Length; i++ )
		{
			ee_expSlot.Add( ees[i] );
		}
	}

}
