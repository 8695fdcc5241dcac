/*
 * An empty component with no fields or methods and no behaviour.
 */
using UnityEngine;

public class EnemyDetection : MonoBehaviour
{
    
}
