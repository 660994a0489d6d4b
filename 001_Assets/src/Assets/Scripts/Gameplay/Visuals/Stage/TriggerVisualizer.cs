/*
 * An empty component: it declares no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class TriggerVisualizer : MonoBehaviour
{

}
