// Stand-in for the FractalNoise standard asset that SmoothRandom calls: 2D gradient noise summed
// over octaves as a hybrid multifractal (each octave weighted by the ones before it).
using System;
using System.Linq;

public class FractalNoise {
	readonly float lacunarity, octaves;
	readonly float[] exponents;
	readonly int[] permutation = new int[512];

	/// <summary>H sets how fast higher octaves fade, lacunarity the frequency step between octaves.</summary>
	public FractalNoise (float H, float lacunarity, float octaves) {
		this.lacunarity = lacunarity;
		this.octaves = octaves;
		exponents = new float[(int)octaves + 1];
		for (int i = 0; i < exponents.Length; i++)
			exponents[i] = (float)Math.Pow (lacunarity, -i * H);
		System.Random random = new System.Random (0);
		int[] order = Enumerable.Range (0, 256).OrderBy (i => random.Next ()).ToArray ();
		for (int i = 0; i < permutation.Length; i++)
			permutation[i] = order[i & 255];
	}

	public float HybridMultifractal (float x, float y, float offset) {
		float result = (Noise (x, y) + offset) * exponents[0];
		float weight = result;
		x *= lacunarity;
		y *= lacunarity;
		int i = 1;
		for (; i < (int)octaves; i++) {
			weight = Math.Min (weight, 1);
			float signal = (Noise (x, y) + offset) * exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= lacunarity;
			y *= lacunarity;
		}
		float remainder = octaves - (int)octaves;
		return result + remainder * Noise (x, y) * exponents[i];
	}

	/// <summary>Gradient noise: zero at whole coordinates, smooth in between, about -1 to 1.</summary>
	float Noise (float x, float y) {
		int xi = (int)Math.Floor (x), yi = (int)Math.Floor (y);
		float fx = x - xi, fy = y - yi;
		float u = Fade (fx), v = Fade (fy);
		xi &= 255;
		yi &= 255;
		float bottom = Lerp (Gradient (xi, yi, fx, fy), Gradient (xi + 1, yi, fx - 1, fy), u);
		float top = Lerp (Gradient (xi, yi + 1, fx, fy - 1), Gradient (xi + 1, yi + 1, fx - 1, fy - 1), u);
		return Lerp (bottom, top, v);
	}

	float Gradient (int xi, int yi, float dx, float dy) {
		double angle = permutation[permutation[xi] + yi] * Math.PI / 128;
		return (float)(dx * Math.Cos (angle) + dy * Math.Sin (angle));
	}

	static float Fade (float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
	static float Lerp (float a, float b, float t) { return a + (b - a) * t; }
}
