/*
 * Empty MonoBehaviour: it declares no fields or methods, so it runs no code of its own.
 */
using Quantum;
using UnityEngine;
using Physics = UnityEngine.Physics;

public class ShapesDebugger : MonoBehaviour
{

}
