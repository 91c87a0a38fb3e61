/*
 * A range of floats from min to max. GetRandom returns min when both are equal, else a random
 * value between them.
 */
public struct floatRange
{
	public readonly float min;
	public readonly float max;

	public floatRange(float min, float max)
	{
		this.min = min;
		this.max = max;
	}

	public float GetRandom()
	{
		if (min == max)
		{
			return min;
		}
		return UnityEngine.Random.Range(min, max);
	}
}
