/*
 * Sends a ConstantForce2D back and forth between walls. Two 0.2-unit linecasts, one to each side
 * of the object, test the Bounds layer. Gizmos draw the right probe in blue and the left in green.
 */
using UnityEngine;

public class BounceOffWalls : MonoBehaviour {

	ConstantForce2D cf2d;
	Vector3 rightTestPos;
	Vector3 leftTestPos;

	void Start () 
	{
		cf2d = GetComponent<ConstantForce2D>();

		float _lineLength = 0.2f;
		rightTestPos = new Vector3(_lineLength,0,0);
		leftTestPos = new Vector3(-_lineLength,0,0);
	}

	bool hitLeftWall()
	{
		return (Physics2D.Linecast(transform.position, transform.position + leftTestPos, 1 << LayerMask.NameToLayer("Bounds")));
	}

	bool hitRightWall()
	{
		return (Physics2D.Linecast(transform.position, transform.position + rightTestPos, 1 << LayerMask.NameToLayer("Bounds")));
	}

	void FixedUpdate ()
	{
		// Left is tested first, so when both probes hit, the force becomes (2,0) and pushes right.
		// When neither hits, the last force is kept.
		if( hitLeftWall() )
		{
			cf2d.force = new Vector2(2,0);
		}
		else if( hitRightWall() )
		{
			cf2d.force = new Vector2(-2,0);
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;

		Gizmos.DrawLine(transform.position, transform.position + rightTestPos );

		Gizmos.color = Color.green;

		Gizmos.DrawLine(transform.position, transform.position + leftTestPos);
	}
}
