using UnityEngine;

/// <summary>
/// A creature on the field; a tap absorbs it for its exp.
/// </summary>
public class CreaturesResponseController : MonoBehaviour 
{
	public static System.Action<Vector3> OnFinishAbsorb;

	public int exp = 1;

	private void OnClick()
	{
		// Exp is added first, so listeners of OnFinishAbsorb read the value that includes it.
		GameController.GetInstance().addExp( exp );

		if( OnFinishAbsorb != null )
		{
			OnFinishAbsorb.Invoke( transform.position );
		}

		CreatureGenerator.GetInstance().removeCreature( this );
		Destroy( gameObject );
	}
}
