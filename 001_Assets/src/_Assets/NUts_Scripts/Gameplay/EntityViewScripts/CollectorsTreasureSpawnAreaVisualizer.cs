/*
 * Empty MonoBehaviour that adds no behaviour to its GameObject.
 */
using UnityEngine;
using Quantum;

public class CollectorsTreasureSpawnAreaVisualizer : MonoBehaviour
{
}
