/*
 * Static helpers that give a random sign and round to a set number of decimals.
 */
using UnityEngine;

public class Global {

	public static int FlipCoin() {

		// Int Range excludes its max, so x is -1 or 0.
		int x = Random.Range(-1, 1);

		if (x < 0)
			return -1;
		else
			return 1;

	}

    public static float RoundToDecimal(float input, int decimals) {

        float factor = input;

        factor *= Mathf.Pow(10, decimals);
        factor = Mathf.Round(factor);
        factor /= Mathf.Pow(10, decimals);

        return factor;
    }

}
