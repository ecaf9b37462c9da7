/*
 * Turns object-type condiments into free physics pieces once they reach the dish. At start it
 * subscribes to the in-dish event of every condiment from the shared Condiments instance. When an
 * ObjectCondiment fires that event, its condiment and drag components are removed and it is
 * detached from its parent. Its colliders are made solid, and physics-drag, wok-piece control and
 * a gravity rigidbody are attached.
 */
using UnityEngine;

public class CondimentControlInWok : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ICondiment[] condiments = Condiments.condiments.GetCondiments();
		foreach(ICondiment condiment in condiments){
			condiment.OnCondimentInDish += OnCondimentInDish;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	private void OnCondimentInDish(ICondiment condiment){
		
		if(condiment is ObjectCondiment){
			InitialCondiment(condiment);
			
		}
	}
	//put the condiment and change it to an independent object
	//更改对象类型，做成一个独立的对象
	private void InitialCondiment(ICondiment condiment){
		
		Destroy(condiment.GetComponent<ObjectCondiment>());
		
		//删除不必要的代码
		Destroy(condiment.GetComponent<Drag3d>());
		condiment.transform.parent = null;

		condiment.collider.isTrigger = false;
		condiment.gameObject.collider.isTrigger = false;
		
		//deal with physic
		PhysicDrag3d condimentPhysic = condiment.gameObject.AddComponent<PhysicDrag3d>();
		PiecesInWokControl wokControl = condiment.gameObject.AddComponent<PiecesInWokControl>();
		condimentPhysic.normal = new Vector3(0.0f, 1.0f, 0.0f);
		condimentPhysic.maxPower = 1.2f;
		
		// An existing rigidbody is reused and one is added only when absent; the velocity is
		// zeroed so the piece starts falling from rest.
		Rigidbody condimentPieceBody = condiment.gameObject.rigidbody;
		if(condimentPieceBody == null){
			condimentPieceBody = condiment.gameObject.AddComponent<Rigidbody>();	
		}
		condimentPieceBody.useGravity = true;
		condimentPieceBody.velocity = Vector3.zero;
		
	}
	
}
