using UnityEngine;

// Enabled on each enemy car with the car phase; nothing of it is called.
public class TireRotationScript : MonoBehaviour
{
}
