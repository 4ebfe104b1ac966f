using UnityEngine;

public class PlayerController : MonoBehaviour
{
	// Metres run in the current run; gameplay advances it.
	public float distanceTravelled;
}
