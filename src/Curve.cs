/*
 * Evaluates points on curves: Bezier blends any number of control points using Bernstein weights
 * built by combi, and Ferguson builds a cubic Hermite point from two positions and two velocities
 * at a parameter that runs from 0 to 1.
 */
using UnityEngine;

public static class Curve {

  // 3点ベジエの制御点
  public enum CURVE_POINT {
    START,
    CENTER,
    END,
    NUM,
  }

  //ベジエ曲線　numctrl:次数
  public static Vector3 Bezier(Vector3[] pt , float t)
  {
    Vector3 result = Vector3.zero;
    int numctrl = pt.Length - 1;

    for(int i = 0 ; i < pt.Length;++i)
    {
      // The degree is the point count minus one, so three points give weights (1-t)², 2t(1-t) and
      // t²; at t = 0.5 these are 0.25, 0.5 and 0.25.
      result += (
        pt[i] *
        combi(numctrl, i) *
        Mathf.Pow(t, i) *
        Mathf.Pow(1 - t, numctrl - i)
      );
    }

    return result;
  }

  //組み合わせの数を計算
  private static float combi (int m, int n) 
  {
    int a;
    int b = 1;

    a = m;

    for (int i = 1; i <= n; i++) 
    {
      // Multiplying before dividing keeps the integer division exact, because b times a equals i
      // times (m choose i); for example, combi(3,2) gives 1*3/1 = 3 and then 3*2/2 = 3.
      b = b * a / i;
      a = a - 1;
    }

    return b;
  }

  // エルミート
  public static Vector3 Ferguson(
    Vector3 sPos,
    Vector3 dPos,
    Vector3 sVel,
    Vector3 dVel,
    float   time
  )
  {
    float c0;
    float c1;
    float c2;
    float c3;
    Vector3 i_point;


    i_point = new Vector3( 0.0f , 0.0f , 0.0f );

    c0    = Mathf.Pow( time, 3.0f );
    c1    = Mathf.Pow( time, 2.0f );
    c2    = time;
    c3    = 1.0f;

    // The bracketed terms are the Hermite basis weights. At time 0 only the sPos weight is nonzero
    // and at time 1 only the dPos weight is, while both velocity weights are zero at either end.
    i_point.x=
      (2.0f * c0 - 3.0f * c1 + 0.0f * c2 + 1.0f * c3 ) * sPos.x  +
      (-2.0f * c0 + 3.0f * c1 + 0.0f * c2 + 0.0f * c3 ) * dPos.x +
      (1.0f * c0 - 2.0f * c1 + 1.0f * c2 + 0.0f * c3 ) * sVel.x  +
      (1.0f * c0 - 1.0f * c1 + 0.0f * c2 + 0.0f * c3 ) * dVel.x;

    i_point.y=
      (2.0f * c0 - 3.0f * c1 + 0.0f * c2 + 1.0f * c3 ) * sPos.y  +
      (-2.0f * c0 + 3.0f * c1 + 0.0f * c2 + 0.0f * c3 ) * dPos.y +
      (1.0f * c0 - 2.0f * c1 + 1.0f * c2 + 0.0f * c3 ) * sVel.y  +
      (1.0f * c0 - 1.0f * c1 + 0.0f * c2 + 0.0f * c3 ) * dVel.y;

    i_point.z=
      (2.0f * c0 - 3.0f * c1 + 0.0f * c2 + 1.0f * c3 ) * sPos.z  +
      (-2.0f * c0 + 3.0f * c1 + 0.0f * c2 + 0.0f * c3 ) * dPos.z +
      (1.0f * c0 - 2.0f * c1 + 1.0f * c2 + 0.0f * c3 ) * sVel.z  +
      (1.0f * c0 - 1.0f * c1 + 0.0f * c2 + 0.0f * c3 ) * dVel.z;

    return i_point;
  }
}
