/*
 * On its first collision with any object outside layer 8, replaces that object with ten half-scale
 * copies at its position under this object's parent, then hides it.
 */
using UnityEngine;

public class blendObject : MonoBehaviour {

	bool stopCloning;
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.layer != 8 && !stopCloning)
		{
			for(int i = 0;i<10;i++){
				GameObject obj = Instantiate(other.gameObject,other.gameObject.transform.position,Quaternion.identity,transform.parent);
			obj.transform.localScale = new Vector3(obj.transform.localScale.x/2,obj.transform.localScale.y/2,obj.transform.localScale.z/2);
			obj.tag = other.collider.tag;}
				other.gameObject.SetActive(false);
			stopCloning = true;
		}
	}
}
