/*
 * Acts as an invisible one-shot trigger that shoves nearby traps sideways when the player enters.
 * Start hides its renderer and gathers objects tagged againstplayer on layer 11. OnTriggerEnter
 * pushes each trap within DistanceValue away from x = 0, or toward it when attract is set. It then
 * moves each pushed trap to layer 2 and disables this trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class trapManager : MonoBehaviour {

	GameObject[] Traps;
	[Range(1,100)]public float DistanceValue; 
	[Range(500,1500)]public float ForceAmount;
	List <GameObject> Trapobj = new List <GameObject>();
	public bool attract;
	void Start () {
	GetComponent<Renderer>().enabled = false;
		Traps = GameObject.FindGameObjectsWithTag("againstplayer");
		foreach(GameObject t in Traps)
		{
			if(t.layer == 11)
			{
				Trapobj.Add(t);
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "Player")
		{
			for(int i = 0;i< Trapobj.Count;i++)
			{  
				// Comparing squared distances avoids a square root. With DistanceValue 10 the
				// limit is 100, so a trap 8 away (64) qualifies.
				if((Trapobj[i].transform.position - transform.position).sqrMagnitude < DistanceValue*DistanceValue && Trapobj[i].layer == 11)
				{
					if(!attract)
					{
						if(Trapobj[i].transform.position.x<0)
							Trapobj[i].GetComponent<Rigidbody>().AddForce(Vector3.left*ForceAmount, ForceMode.Force);
						else Trapobj[i].GetComponent<Rigidbody>().AddForce(Vector3.right*ForceAmount, ForceMode.Force);
						
						Trapobj[i].layer = 2;
					}
					else
					{
						if(Trapobj[i].transform.position.x<0)
							Trapobj[i].GetComponent<Rigidbody>().AddForce(Vector3.right*ForceAmount, ForceMode.Force);
						else Trapobj[i].GetComponent<Rigidbody>().AddForce(Vector3.left*ForceAmount, ForceMode.Force);
						
						Trapobj[i].layer = 2;
					}
				
				}
			}
		gameObject.SetActive(false);
		}
	}
}
