public static class ExtensionMethods
{
    public static T[] en<T>(T[] arr)
    {
      
      T[] value = (T[])arr.Clone();
      int to_ = value.Length - 1;
      var ran = new System.Random();
      int rand;
      int i = 0;
      rand = to_;
      if (rand >= 0)
        do {
          int rand_pos = ran.Next(0, to_ + 1);
          T temp = value[i];
          value[i] = value[rand_pos];
          value[rand_pos] = temp;
          i = i + 1;
        } while (i != rand + 1);
	return value;
    }
	
    internal static double[] ep(int length, double restSum)
    {
        return Microsoft.FSharp.Collections.ListModule.ToArray(eo(length, new System.Random(), length, restSum, Microsoft.FSharp.Collections.FSharpList<double>.Empty));
    }

    internal static Microsoft.FSharp.Collections.FSharpList<double> eo(int length, System.Random ran, int restLen, double restSum, Microsoft.FSharp.Collections.FSharpList<double> acc)
    {
        while (true) {
            if (restLen == 1)
            {
                return Microsoft.FSharp.Collections.FSharpList<double>.Cons(restSum, acc);
            }
            
            double rndFloat = ran.NextDouble();
            double mA = (rndFloat < 0.5) ? rndFloat + 0.2 : rndFloat - 0.2;
            double mB = mA * restSum / length;
            if (rndFloat > 0.5)
            {
                int length_1 = length;
                System.Random ran_1 = ran;
                int restLen_1 = restLen - 1;
                double restSum_1 = (restSum - mB);
                acc = Microsoft.FSharp.Collections.FSharpList<double>.Cons(mB, acc);
                
                restSum = restSum_1;
                restLen = restLen_1;
                ran = ran_1;
                length = length_1;
                continue;
            }
            else
            {
                int length_1 = length;
                System.Random ran_1 = ran;
                int restLen_1 = restLen - 1;
                double restSum_1 = (restSum - mB);
                acc = Microsoft.FSharp.Collections.FSharpList<double>.Cons(-mB, acc);
                
                restSum = restSum_1;
                restLen = restLen_1;
                ran = ran_1;
                length = length_1;
                continue;
            }
        }
    }
}

internal static class RandomNumberExtension
{
    internal static double NextSign(this System.Random random)
    {
        return random.Next(2) == 0 ? -1.0 : 1.0;
    }
}
