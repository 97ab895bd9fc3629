/*
 * An empty component: it declares no fields and runs no code.
 */
using UnityEngine;

public class dynamicCamera : MonoBehaviour
{
}
