using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static helpers for directions, angles, easing and vector text.
/// </summary>
public class Util
{
    public enum EasingType { Linear, In, Out, Ends }

    //Helper variables
    /// <summary>
    /// Used for static random.
    /// </summary>
    public static System.Random random = new System.Random();

    /// <summary>
    /// Degrees clockwise from Up = 0. None maps to 180, the same as Down.
    /// </summary>
    private static Dictionary<Directions, int> DirectionAngles = new Dictionary<Directions, int>() { { Directions.Up, 0 }, { Directions.UpRight, 45 }, { Directions.Right, 90 }, { Directions.DownRight, 135 }, { Directions.Down, 180 }, { Directions.DownLeft, 225 }, { Directions.Left, 270 }, { Directions.UpLeft, 315 }, { Directions.None, 180 } };

    //Helper statics
    /// <summary>
    /// Picks a Random entry from a params T[].
    /// </summary>
    public static T Random<T>(params T[] items) => items[random.Next(0, items.Length)];

    /// <summary>
    /// Converts an angle into a Direction.
    /// </summary>
    /// <param name="angle">An angle between 0.0 and 360.0.</param>
    /// <param name="eight">If true, the angle is 8 directional, else it is 4 directional.</param>
    /// <returns></returns>
    public static Directions DirectionFromAngle(float angle, bool eight)
    {
        // Eight-way matches within 22.5 degrees of any entry, four-way within 45 of the cardinals
        // only. At an exact boundary the first entry tested wins.
        foreach (var pair in DirectionAngles)
        {
            //Walk through every angle, stop once within bounds
            if (eight || pair.Key == Directions.Up || pair.Key == Directions.Down || pair.Key == Directions.Left || pair.Key == Directions.Right)
                if (AngleDistance(pair.Value, angle) <= (eight ? 22.5f : 45))
                    return pair.Key;
        }
        // Reached only when no comparison succeeds, such as with a NaN angle.
        return Directions.Down;
    }

    /// <summary>
    /// Returns the angle represented by a 2D vector.
    /// </summary>
    /// <param name="vector">The vector to convert into an angle.</param>
    /// <returns>Angle represented by the vector.</returns>
    public static float AngleFromVector(Vector2 vector)
    {
        // Atan2 takes x first, so 0 lies on +y, and then 180 is added. (0,1) gives 180, (1,0)
        // gives 270, and (0,-1) gives 360, which Wrap keeps.
        return Wrap(180.0f + (Mathf.Rad2Deg * Mathf.Atan2(vector.x, vector.y)), 0.0f, 360.0f);
    }

    /// <summary>
    /// Returns the angle represented by a 3D vector.
    /// </summary>
    /// <param name="vector">The vector to convert into an angle.</param>
    /// <returns>Angle represented by the vector.</returns>
    public static float AngleFromVector(Vector3 vector)
    {
        return Wrap(180.0f + (Mathf.Rad2Deg * Mathf.Atan2(vector.x, vector.y)), 0.0f, 360.0f);
    }

    /// <summary>
    /// Clamps a value between 2 integers.
    /// </summary>
    /// <param name="value">The integer to clamp between the 2 values.</param>
    /// <param name="min">The lower bound of the clamp.</param>
    /// <param name="max">The upper bound of the clamp.</param>
    /// <returns>Value clamped between the min and max values.</returns>
    public static int Clamp(int value, int min, int max) => (value > max) ? max : (value < min) ? min : value;

    /// <summary>
    /// Clamps a value between 2 floats.
    /// </summary>
    /// <param name="value">The float to clamp between the 2 values.</param>
    /// <param name="min">The lower bound of the clamp.</param>
    /// <param name="max">The upper bound of the clamp.</param>
    /// <returns>Value clamped between the min and max values.</returns>
    public static float Clamp(float value, float min, float max) => (value > max) ? max : (value < min) ? min : value;

    /// <summary>
    /// Wraps a value between 2 floats, to keep it within the specified range.
    /// </summary>
    /// <param name="value">The float to wrap between the 2 values.</param>
    /// <param name="min">The lower bound of the wrap.</param>
    /// <param name="max">The upper bound of the wrap.</param>
    /// <returns>Value wrapped between the min and max values.</returns>
    public static float Wrap(float value, float min, float max)
    {
        // max must exceed min, or an out-of-range value never leaves the loops. Both ends are
        // kept: Wrap(-30, 0, 360) is 330, and Wrap(360, 0, 360) stays 360.
        float hi_lo = max - min;

        while (value < min)
            value += hi_lo;

        while (value > max)
            value -= hi_lo;

        return value;
    }

    /// <summary>
    /// Returns an angle 0-360 that represents the direction given.
    /// </summary>
    /// <param name="direction">Direction to convert into an angle.</param>
    /// <returns>Angle representing the direction.</returns>
    public static float AngleFromDirection(Directions direction)
    {
        // Any Directions value not in the table throws KeyNotFoundException.
        return DirectionAngles[direction];
    }

    //Helper functions
    /// <summary>
    /// Returns a value raised to the power of a given exponent, using the Multiply by Self algorithm.
    /// </summary>
    /// <param name="value">The base value.</param>
    /// <param name="exponent">The exponent.</param>
    /// <returns>The float value raised to the power of the exponent.</returns>
    public static float Pow(float value, int exponent)
    {
        // An exponent of zero or below returns 1, so Pow(2, -1) is 1, not 0.5.
        float result = 1.0f;
        for (int i = 0; i < exponent; i++)
            result *= value;
        return result;
    }

    /// <summary>
    /// Eases a given value via a given method along a range.
    /// </summary>
    /// <param name="type">The type of easing to use.</param>
    /// <param name="step">Step into the easing.</param>
    /// <param name="range">The range the easing is applied over.</param>
    /// <returns></returns>
    public static float Ease(EasingType type, float step, float range) => (type == EasingType.Linear) ? EaseLinear(step, range) : (type == EasingType.In) ? EaseIn(step, range) : (type == EasingType.Out) ? EaseOut(step, range) : (type == EasingType.Ends) ? EaseEnds(step, range) : range;

    /// <summary>
    /// Eases a value linearly, for smooth stepping between values.
    /// </summary>
    /// <param name="step">How far into the linear step to go, given a percentage (0.0-1.0).</param>
    /// <param name="range">The range over which the value is eased.</param>
    /// <returns></returns>
    public static float EaseLinear(float step, float range) => range * step;

    /// <summary>
    /// Eases a value inwards via the Cubic Formula.
    /// </summary>
    /// <param name="step">How far into the ease to go, given a percentage (0.0-1.0).</param>
    /// <param name="range">The range over which the value is eased.</param>
    /// <returns></returns>
    public static float EaseIn(float step, float range) => range * Pow(step, 3);

    /// <summary>
    /// Eases a value outwards via the Cubic Formula.
    /// </summary>
    /// <param name="step">How far into the ease to go, given a percentage (0.0-1.0).</param>
    /// <param name="range">The range over which the value is eased.</param>
    /// <returns></returns>
    public static float EaseOut(float step, float range) => range * ((Pow(step - 1, 3)) + 1);

    /// <summary>
    /// Eases a value in and out via the Cubic Formula.
    /// </summary>
    /// <param name="step">How far into the ease to go, given a percentage (0.0-1.0).</param>
    /// <param name="range">The range over which the value is eased.</param>
    /// <returns></returns>
    public static float EaseEnds(float step, float range) => (step * 2) < 1
            ? range * 0.5f * Pow(step * 2, 3)
            : range * 0.5f * (Pow((step * 2) - 2, 3) + 2);

    /// <summary>
    /// Steps a value towards another by a given amount.
    /// </summary>
    /// <param name="from">The value to step from.</param>
    /// <param name="to">The value to step towards.</param>
    /// <param name="amt">How much to step towards.</param>
    /// <returns></returns>
    public static float Step(float from, float to, float amt)
    {
        // Never overshoots, provided amt is not negative. Step(0, 10, 3) is 3, and Step(9, 10, 3)
        // is 10.
        if (to > from)
        {
            return (from + amt > to) ? to : from + amt;
        }
        else if (to < from)
        {
            return (from - amt < to) ? to : from - amt;
        }
        return to;
    }

    /// <summary>
    /// Moves a given Vector3's position, towards another's, by a certain distance.
    /// </summary>
    /// <param name="from">The Vector3 to move, from.</param>
    /// <param name="to">The Vector3 to move towards.</param>
    /// <param name="speed">How much to move towards.</param>
    public static Vector3 Move2D(Vector3 from, Vector3 to, float speed)
    {
        // The direction uses z while the snap test uses only x and y, so a z difference shortens
        // each x/y step. From (0,0,0) to (3,4,0) at speed 2 the result is (1.2,1.6,0).
        Vector3 vector = (to - from).normalized;

        if (Dist2D(from, to) <= speed)
            return to;
        else
            return from + vector * speed;
    }

    /// <summary>
    /// Determines the distance between 2 Vector3's.
    /// </summary>
    /// <param name="a">First vector.</param>
    /// <param name="b">Second vector.</param>
    public static float Dist2D(Vector3 a, Vector3 b)
    {
        return Vector2.Distance(new Vector2(a.x, a.y), new Vector2(b.x, b.y));
    }

    /// <summary>
    /// Determines the distance between 2 angles.
    /// </summary>
    /// <param name="from">First angle.</param>
    /// <param name="to">Second angle.</param>
    public static float AngleDistance(float from, float to)
    {
        // DeltaAngle gives -180 to 180, so the result is 0 to 180. 350 to 10 gives 20.
        float distance = Mathf.DeltaAngle(from, to);

        if (distance < 0)
            distance *= -1;

        return distance;
    }

    //Functions for translating to and from more complex formats
    /// <summary>
    /// Returns a string representing the contents of a Vector2.
    /// </summary>
    /// <param name="input">The Vector2 to convert into a string.</param>
    /// <returns>A string representing the contents of the Vector2.</returns>
    public static string StringFromVector2(Vector2 input) => $"{input.x} {input.y}";

    /// <summary>
    /// Returns a string representing the contents of a Vector3.
    /// </summary>
    /// <param name="input">The Vector3 to convert into a string.</param>
    /// <returns>A string representing the contents of the Vector3.</returns>
    public static string StringFromVector3(Vector3 input) => $"{input.x} {input.y} {input.z}";

    /// <summary>
    /// Creates a Vector2 from a string.
    /// </summary>
    /// <param name="input">String to create the vector from.</param>
    /// <returns>A Vector2 that matches the contents of the string</returns>
    public static Vector2 Vector2FromString(string input)
    {
        // Splits on single spaces, so a double space makes an empty token that float.Parse
        // rejects. Entries past the second are ignored. Parsing uses the current culture, as
        // StringFromVector2 does.
        string[] points = input.Split(' ');
        if (points.Length > 0)
        {
            if (points.Length > 1)
            {
                //Correct input, more than 1 entry
                return new Vector2(float.Parse(points[0]), float.Parse(points[1]));
            }
            //Bad input  no value given
            return new Vector2(float.Parse(points[0]), 0);
        }
        //No input at all
        return Vector2.zero;
    }

    /// <summary>
    /// Creates a Vector3 from a string.
    /// </summary>
    /// <param name="input">String to create the vector from.</param>
    /// <returns>A Vector3 that matches the contents of the string</returns>
    public static Vector3 Vector3FromString(string input)
    {
        // Same rules as Vector2FromString. A missing y or z becomes 0, and entries past the third
        // are ignored.
        string[] points = input.Split(' ');
        if (points.Length > 0)
        {
            if (points.Length > 1)
            {
                if (points.Length > 2)
                {
                    //Correct input, more than 2 entries
                    return new Vector3(float.Parse(points[0]), float.Parse(points[1]), float.Parse(points[2]));
                }
                //Bad input  no value given
                return new Vector3(float.Parse(points[0]), float.Parse(points[1]), 0);
            }
            //Bad input x2  no value given
            return new Vector3(float.Parse(points[0]), 0, 0);
        }
        //No input at all
        return Vector3.zero;
    }
}
