/*
 * Holds inspector references to a hand point and two jetpack points.
 */
using UnityEngine;

public class model_Info : MonoBehaviour
{
	public Transform handPos;
	public Transform jetPackPosL;
	public Transform jetPackPosR;
}
