/*
 * Arithmetic on large numbers stored as a float value and an int index, where the index counts
 * factors of 1000, so (2.5, 2) means 2,500,000. Operations return only the float and leave the new
 * index in a static field (ADDIndex, MathfSUBIndex, MathfForIndex), so a caller must read it right
 * after the call, before another call overwrites it. Values are brought back under 1000 by moving
 * steps of 1000 into the index, and operands more than three steps apart are not combined.
 */
using UnityEngine;

public struct MathfExpand {

    /// <summary>
    /// Scale factors for an index gap of 0 to 3; larger gaps never index into it.
    /// </summary>
    static float[] BackMathf = new float[4] { 1,0.001f, 0.000001f, 0.000000001f };

    public static int ADDIndex = 0;

    public static int MathfSUBIndex = 0;

    public static int MathfForIndex = 0;

    /// <summary>
    /// Aligns the smaller operand to the larger index, adds, and carries once past 1000:
    /// (600,1)+(500,1) gives 1.1 with ADDIndex 2, and (2,2)+(500,1) gives 2.5 with ADDIndex 2. With
    /// a gap above 3 the larger operand is returned unchanged.
    /// </summary>
    public static float ADD(float numA, int numAIndex, float numB, int numBIndex)
    {
        float result = 0f;

        if (numAIndex == numBIndex)
        {
            ADDIndex = numAIndex;
            result = numA + numB;
            if (result >= 1000f)
            {
                ADDIndex += 1;
                result *= 0.001f;
            }
            return result;
        }
        else
        {
            int maxIndex = (numAIndex > numBIndex) ? numAIndex : numBIndex;
            int minIndex = (numAIndex < numBIndex) ? numAIndex : numBIndex;

            if ((maxIndex - minIndex) <= 3)
            {
                if (numAIndex > numBIndex)
                {
                    ADDIndex = numAIndex;
                    numB *= BackMathf[numAIndex - numBIndex];
                    result = numA + numB;
                    if (result >= 1000f)
                    {
                        ADDIndex += 1;
                        result *= 0.001f;
                    }
                    return result;
                }

                if (numBIndex > numAIndex)
                {
                    ADDIndex = numBIndex;
                    numA *= BackMathf[numBIndex - numAIndex];
                    result = numA + numB;
                    if (result >= 1000f)
                    {
                        ADDIndex += 1;
                        result *= 0.001f;
                    }
                    return result;
                }
            }
            else
            {
                if (numAIndex > numBIndex)
                {
                    ADDIndex = numAIndex;
                    return numA;
                }
                else if (numAIndex < numBIndex)
                {
                    
                    ADDIndex = numBIndex;
                    
                    return numB;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Sets no index; callers pass the result through CheckNum. With equal indexes the difference
    /// may fall below 1 or go negative. When B has the larger index the result is 0; otherwise B is
    /// scaled down, so (3,2)-(500,1) gives 2.5, and with a gap above 3 A is returned unchanged.
    /// </summary>
    public static float SUB(float numA, int numAIndex, float numB, int numBIndex)
    {
        float result = 0f;

        int minIndex = (numAIndex < numBIndex) ? numAIndex : numBIndex;
        int maxIndex = (numAIndex < numBIndex) ? numBIndex : numAIndex;

        if (numAIndex == numBIndex || (numAIndex - numBIndex) == 0)
        {
            result = numA - numB;
            return result;
        }
        else
        {
            if ((maxIndex - minIndex) <= 3)
            {
                if (maxIndex == numAIndex)
                {
                    numB *= BackMathf[maxIndex - minIndex];
                    result = numA - numB;
                }
                if (maxIndex == numBIndex)
                {
                    return 0f;
                }
            }
            else
            {

                if (maxIndex == numAIndex)
                {
                    return numA;
                }
                else if (maxIndex == numBIndex)
                {
                    return 0f;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Borrows at most one step: a value under 1 at an index above 0 is multiplied by 1000 and the
    /// index lowered, so 0.2 at index 2 becomes 200 at index 1; at index 0 it becomes 0. The index
    /// is always written to MathfSUBIndex.
    /// </summary>
    public static float CheckNum (float num,int currentindex)
    {
        MathfSUBIndex = currentindex;
        if (num < 1f && MathfSUBIndex > 0)
        {
            num *= 1000f;
            MathfSUBIndex -= 1;
        }
        else if (num < 1f && MathfSUBIndex == 0)
        {
            num = 0f;
            MathfSUBIndex = 0;
        }

        return num;
    }

    /// <summary>
    /// Divides by 1000 only once and leaves the index to the caller, which pairs it with GetIndex.
    /// </summary>
    public static float AsFloat (float num)
    {
        if (num >= 1000f)
        {

            num *= 0.001f;

        }
        return num;
    }
    /// <summary>
    /// Repeats the divide while the value is 1000 or more, counting up from currentindex; the loop
    /// ends at the number of CompanyData entries, so a value can stay at 1000 or more there.
    /// </summary>
    public static float AsForFloat(float num,int currentindex)
    {
        MathfForIndex = currentindex;
        for (int i = MathfForIndex; i < GameResInfo.instance.CompanyData.Count; i++)
        {
            if (num >= 1000f)
            {
                MathfForIndex += 1;
                num *= 0.001f;
            }
            else
            {
                break;
            }
        }
        return num;
    }

    /// <summary>
    /// Rescales num from currentIndex down to maxIndex for use as a fraction of a start value:
    /// (500,1) against index 2 gives 0.5. A current index above maxIndex returns num unscaled, and
    /// a gap above 3 multiplies by 1e-9.
    /// </summary>
    public static float CompareMax(float num, int currentIndex,int maxIndex)
    {
        if ((maxIndex - currentIndex) < 0)
        {
            return num;
        }
        else
        {
            if ((maxIndex - currentIndex) <= 3)
            {
                num *= BackMathf[maxIndex - currentIndex];
            }
            else
            {
                return num * 0.000000001f;
            }
        }

        return num;
    }

    /// <summary>
    /// Raises the index by one step only: 2,400,000 at index 0 gives index 1.
    /// </summary>
    public static int GetIndex (float num,int currentIndex)
    {
        int index = currentIndex;
        if (num >= 1000f)
            index += 1;
        return index;
    }
    
	/// <summary>
	/// True when A is at least B, deciding by index first and then by value, so it relies on both
	/// values being under 1000; equal pairs give true.
	/// </summary>
	public static bool Compare(float numA,int numAIndex, float numB,int numBIndex)
	{
        if (numAIndex > numBIndex)
            return true;
        else if (numAIndex == numBIndex)
            if (numA >= numB)
                return true;
            else
                return false;
        else if (numAIndex < numBIndex)
            return false;
        return false;


	}
}
