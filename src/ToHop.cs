/*
 * Builds every k-element combination of the numbers 1..n in increasing lexicographic order by
 * backtracking. For k=2 and n=3 it returns {1,2}, {1,3} and {2,3}.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToHop
{
  int[] arrayInput;
  private int k;
  private int n; //la tat ca cac ky tu trong dau vao
  private int total;
  List<ToHopOutPut> output = new List<ToHopOutPut>();
  private void printResult()
  {
    ToHopOutPut toHopOutPut = new ToHopOutPut();
    for (int i = 1; i <= k; i++)
    {
      toHopOutPut.outputInner.Add(arrayInput[i]);
    }
    output.Add(toHopOutPut);
  }
  void backtrack(int i)
  {
    // arrayInput[0] is 0, so the first slot starts at 1, and each later slot starts one above the
    // previous one. The cap n-k+i leaves enough numbers for the remaining slots: with n=3, k=2 and
    // i=1, j stops at 2.
    for (int j = arrayInput[i - 1] + 1; j <= (n - k + i); j++)
    {
      arrayInput[i] = j;
      if (i == k)
      {
        total++;
        printResult();
      }
      else
      {
        backtrack(i + 1);
      }
    }
  }

  void toHop()
  {
    if (k >= 0 && k <= n)
    {
      arrayInput[0] = 0;
      // k=0 yields a single empty combination.
      if (k == 0)
        printResult();
      else
        backtrack(1);
    }
    else
      Debug.Log("Loi: khong thoa dieu kien 0<=k<=n ");
  }
  /// <summary>
  /// Any k outside 0..n only logs a message and returns an empty list.
  /// </summary>
  public List<ToHopOutPut> main(int k, int n)
  {
    this.k = k;
    this.n = n;
    arrayInput = new int[n + 1];
    output = new List<ToHopOutPut>();
    toHop();
    return output;
  }
  public class ToHopOutPut
  {
    public List<int> outputInner = new List<int>();
    public override string ToString()
    {
      string str = string.Empty;
      foreach (int innerOut in outputInner)
      {
        // Every number is followed by a comma, so the string ends with one, for example "1,3,".
        str += innerOut + ",";
      }
      return str;
    }
  }
}
