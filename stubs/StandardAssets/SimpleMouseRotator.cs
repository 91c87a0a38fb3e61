// Stand-in for Unity Standard Assets' SimpleMouseRotator: a plain Behaviour that does nothing.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SimpleMouseRotator : MonoBehaviour
	{
	}
}
