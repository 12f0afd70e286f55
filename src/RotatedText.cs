/*
 * Lays out a game text as one TextMesh child per character, placed on an ellipse with radii dist_x
 * and dist_y and turned to follow the curve. ProcessCo first destroys existing children and waits
 * until they are gone. It then clones this object without RotatedText to serve as the template for
 * every letter.
 */
using UnityEngine;
using System.Collections;

[RequireComponent( typeof( TextMesh ) )]
public class RotatedText : MonoBehaviour
{
	private TextMesh mesh;
	public GameMessage msg = new GameMessage( -1,-1,30 );
	public float angle = 12;
	public float dist_x = 100;
	public float dist_y = 20;

	// Use this for initialization
	void Start ()
	{
		Process();
	}


	public void Process()
	{
		StartCoroutine( ProcessCo() );
	}

	IEnumerator ProcessCo()
	{
		Transform[] trans = GetComponentsInChildren< Transform >( true );
		foreach( Transform tr in trans )
		{
			if( tr == transform )
			{
				continue;
			}
			Destroy( tr.gameObject );
		}
		while( transform.GetChildCount() > 0 )
		{
			yield return new WaitForSeconds( 0.1f );
		}

		mesh = GetComponent< TextMesh >();
		mesh.text = string.Empty;
		GameObject dummy = Instantiate( gameObject ) as GameObject;
		Destroy( dummy.GetComponent< RotatedText >() );
		// Component destruction is deferred, so the routine waits until the clone has lost
		// RotatedText before copying it.
		while( dummy.GetComponent< RotatedText >() != null )
		{
			yield return new WaitForSeconds( 0.1f );
		}

		string t = GameTexts.GetText( msg.list_idx,msg.msg_idx , msg.text_length );

		Debug.LogWarning("msd_idx"+msg.msg_idx);
		for( int i = 0; i < t.Length; ++i )
		{
			GameObject g = Instantiate( dummy ) as GameObject;
			g.transform.parent = this.transform;
			TextMesh m = g.GetComponent< TextMesh >();
			m.text = t[ i ].ToString();
			// Characters sit angle degrees apart, centred at 90 degrees. With angle 12 and five
			// letters, the first is at 114 and the middle at 90. An even count shifts by half a
			// step, so four letters lie at 108, 96, 84 and 72.
			float rad = Mathf.PI / 2 + angle * Mathf.PI/180 * ( t.Length / 2 - i );
			if( t.Length / 2 * 2 == t.Length )
			{
				rad -= angle * Mathf.PI / 360;
			}
			float x = dist_x * Mathf.Cos( rad );
			float y = dist_y * Mathf.Sin( rad );
			g.transform.localPosition = new Vector3( x,y,0 );
			// Each letter's tilt uses the same offset in degrees, so its z rotation matches its
			// place on the arc.
			float ang = ( t.Length / 2 - i ) * angle;
			if( t.Length / 2 * 2 == t.Length )
			{
				ang -= angle / 2;
			}
			g.transform.localEulerAngles = new Vector3( 0,0,ang );
		}

		Destroy( dummy );
		
		yield break;
	}

}
