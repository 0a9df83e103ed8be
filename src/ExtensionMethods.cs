/// <summary>
/// Provides array helpers. Shuffle returns a reordered copy, and DistributeSum splits a sum into
/// length random values by calling DistributeRestSum with a fresh Random and an empty F# list.
/// DistributeRestSum loops, each pass taking a random share of the remaining sum and prepending it
/// to the accumulator, until one slot is left for the remainder.
/// </summary>
public static class ExtensionMethods
{
    public static T[] Shuffle<T>(T[] arr)
    {
      
      // Clone gives a shallow copy, so the caller's array keeps its order.
      T[] value = (T[])arr.Clone();
      int lastIndex = value.Length - 1;
      var ran = new System.Random();
      int i = 0;
      // An empty array skips the do-while, which would otherwise read index zero.
      if (lastIndex >= 0)
        do {
          // Any index may be picked, including i itself.
          int randomIndex = ran.Next(0, lastIndex + 1);
          T temp = value[i];
          value[i] = value[randomIndex];
          value[randomIndex] = temp;
          i = i + 1;
        } while (i != lastIndex + 1);
	return value;
    }
	
    internal static double[] DistributeSum(int length, double sum)
    {
        return Microsoft.FSharp.Collections.ListModule.ToArray(DistributeRestSum(length, new System.Random(), length, sum, Microsoft.FSharp.Collections.FSharpList<double>.Empty));
    }

    internal static Microsoft.FSharp.Collections.FSharpList<double> DistributeRestSum(int length, System.Random ran, int restLen, double restSum, Microsoft.FSharp.Collections.FSharpList<double> acc)
    {
        while (true) {
            if (restLen == 1)
            {
                // The last slot takes whatever sum is left.
                return Microsoft.FSharp.Collections.FSharpList<double>.Cons(restSum, acc);
            }
            
            double rndFloat = ran.NextDouble();
            // Draws below 0.5 give factors of 0.2 to 0.7, the rest 0.3 to 0.8; for example, 0.6
            // gives 0.4.
            double factor = (rndFloat < 0.5) ? rndFloat + 0.2 : rndFloat - 0.2;
            // Dividing by the full length rather than restLen keeps each share small; with length
            // 4 and restSum 10, a factor of 0.4 gives 1.0.
            double part = factor * restSum / length;
            if (rndFloat > 0.5)
            {
                acc = Microsoft.FSharp.Collections.FSharpList<double>.Cons(part, acc);
                restSum = restSum - part;
                restLen = restLen - 1;
                continue;
            }
            else
            {
                acc = Microsoft.FSharp.Collections.FSharpList<double>.Cons(-part, acc);
                restSum = restSum - part;
                restLen = restLen - 1;
                continue;
            }
        }
    }
}

internal static class RandomNumberExtension
{
    internal static double NextSign(this System.Random random)
    {
        // Next(2) returns 0 or 1, giving each sign half the time.
        return random.Next(2) == 0 ? -1.0 : 1.0;
    }
}
