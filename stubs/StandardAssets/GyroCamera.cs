// Stand-in for the gyroscope camera script: a plain Behaviour that does nothing (no gyroscope).
using UnityEngine;

public class GyroCamera : MonoBehaviour
{
}
