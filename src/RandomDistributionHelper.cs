/*
 * Picks random values shaped by an AnimationCurve through rejection sampling: a uniform candidate
 * is kept with the probability the curve gives at that value, and otherwise another candidate is
 * drawn.
 */
using UnityEngine;

public class RandomDistributionHelper : MonoBehaviour
    {

    private static bool CheckIsValidByPercentage(float percentageValid)
    {
        // The int overload gives a whole number from 0 to 99, scaled to 0–0.99; a curve value of 1
        // always passes, and 0.5 passes for draws 0–50, 51 in 100.
        float number = Random.Range(0, 100);

        number /= 100;

        if (number <= percentageValid)
        {
            return true;
        }

        return false;
    }

    private static bool CheckIfValueIsValidAgainstCurve (float value, AnimationCurve curve)
    {
        float percentageValid = curve.Evaluate(value);

        if (CheckIsValidByPercentage(percentageValid))
        {
            return true;
        }

        return false;
        
    }

    public static float FindAValidValue (AnimationCurve curve, float furthest, float closest)
    {
        float newValue = Random.Range(closest, furthest);

        if (CheckIfValueIsValidAgainstCurve(newValue, curve))
        {
            return newValue;
        }
        else
        {
            return FindAValidValue(curve, furthest, closest);
        }
    }
}
