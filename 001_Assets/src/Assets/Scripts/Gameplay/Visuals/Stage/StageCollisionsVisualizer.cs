/*
 * Empty component with no fields or methods, so attaching it changes nothing.
 */
using Quantum;
using UnityEngine;


public class StageCollisionsVisualizer : MonoBehaviour
{

}
