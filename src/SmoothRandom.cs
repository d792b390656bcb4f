using UnityEngine;

/// <summary>
/// Smooth Random.
/// Generates random values that change smoothly over time, good for controlling AI or camera wobble.
/// </summary>
public class SmoothRandom
{
	private static FractalNoise s_Noise;
		
	/// <summary>
	/// Returns a random vector3 that moves in a nice smooth path.
	/// </summary>
	public static Vector3 GetVector3(float speed)
	{
		// For example, at Time.time 50 and speed 2, t is 1.
		float t = Time.time * 0.01f * speed;
		
		return new Vector3(Get().HybridMultifractal(t, 15.73f, 0.58f), 
		                   Get().HybridMultifractal(t, 63.94f, 0.58f), 
		                   Get().HybridMultifractal(t, 0.2f, 0.58f));
	}
		
	public static float Get(float speed)
	{
		float t = Time.time * 0.01f * speed;
			
		// t is scaled by 0.01 again, so this value drifts 100 times slower than GetVector3 at the
		// same speed.
		return Get().HybridMultifractal(t * 0.01f, 15.7f, 0.65f);
	}
		
	/// <summary>
	/// Lazily creates one noise instance shared by every caller.
	/// </summary>
	private static FractalNoise Get()
	{
		if (s_Noise == null)
		{
			s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
		}
			
		return s_Noise;
	}
}
