/*
 * When ChangeConstraints is set and a Rigidbody exists, locks rotation about the X and Y axes.
 */
using UnityEngine;

public class carryboxsett : MonoBehaviour
{
	Rigidbody rb;
	public bool ChangeConstraints;
	void Start()
	{
		rb = GetComponent<Rigidbody> ();
		if (rb != null && ChangeConstraints) {
			rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		}

	}

}
