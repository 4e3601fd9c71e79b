// Stand-ins for Unity's Standard Assets that the scripts use: the AI character's target following,
// and empty car and first-person controllers that only fill the namespaces UIController imports.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class AICharacterControl : MonoBehaviour
	{
		public Transform target;

		void Update()
		{
			if (target)
				GetComponent<NavMeshAgent>().destination = target.position;
		}
	}
}

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour { }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : MonoBehaviour { }
}
