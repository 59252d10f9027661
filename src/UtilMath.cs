using UnityEngine;

public static class UtilMath
{


  /******************************************************************************/
  //　線分上の座標取得
  //|引数　pos 対象座標
  //|引数　seg1　線分先頭
  //|引数　seg2　線分終端
  //|返値　対象座標の線分上の座標
  /******************************************************************************/
  public static Vector3 PointSegmentPosition(Vector3 pos , Vector3 seg1 , Vector3 seg2)
  {
    float fRatio  = 0.0f;

    Vector3 vseg    = seg2 - seg1;
    Vector3 vptseg  = pos - seg1;
    // Example: seg from (0,0,0) to (2,0,0) with pos (1,5,0) gives ratio 0.5, so the result is
    // (1,0,0).
    fRatio  = (Vector3.Dot( vseg , vptseg ) / (vseg.x * vseg.x + vseg.y * vseg.y + vseg.z * vseg.z));

    Vector3 vresult = vseg * fRatio;/*ベクトルの長さ*/
    vresult += seg1;/*基準座標のせる*/
    return vresult;

  }

  /******************************************************************************/
  //　ワールド上の半径から 指定座標の法線取得
  //|引数　pos 対象座標
  //|引数　center　円の中心
  //|引数　v1　半径のベクトル
  //|返値　法線座標
  /******************************************************************************/
  public static Vector3 GetWorldUpper(Vector3 pos , Vector3 center, Vector3 v1)
  {
    Vector3 centerWorld     = Vector3.zero; /*計算の基準となる中心座標*/
    Vector3 endWorld        = Vector3.zero; /*半径の終端座標*/
    Vector3 segPos          = Vector3.zero; /*線上の高さ取得*/
    Vector3 upper           = Vector3.zero; /*計算上の浮き上がり高さ*/
    
    
    centerWorld = center;/*中心点*/
    endWorld    = centerWorld;/*半径の終端座標*/
    endWorld    += v1;/*半径ベクトルを加える*/
    segPos      = PointSegmentPosition(pos , centerWorld , endWorld);/*線のせん上の実際のY座標を取得*/
    upper       = pos - segPos;/*実際のY値からほんらいの法線取得*/
    upper.Normalize();
    
    return upper;    
  }

  /******************************************************************************/
  //　ワールド上の半径から 前ベクトル取得
  //|引数　upper 上ベクトル
  //|引数　center　円の中心
  //|引数　v1　半径のベクトル
  //|返値　前ベクトル
  /******************************************************************************/
  public static Vector3 GetWorldFoward(Vector3 upper, Vector3 center, Vector3 v1)
  {
    Vector3 v     = Vector3.zero;
    
    v = center;
    v += v1;
    return Vector3.Cross(v - center,upper);        
  }
  

  /******************************************************************************/
  //　上法線座標取得
  //|引数　pos 対象座標
  //|引数　center　円の中心
  //|引数　centerDisable 中心座標による無効か
  //|引数　ref_upper　上ベクトル取得先
  //|引数　ref_forward　角度の前ベクトル
  //|返値　取得成功
  /******************************************************************************/
  public static bool GetCalcUpper(Vector3 pos , Vector3 center, bool centerDisable ,ref Vector3 ref_upper , ref Vector3 ref_forward )
  {
    Vector3 v1      = Vector3.zero; /*半径*/
    Vector3 result  = Vector3.zero; /*計算結果の法線*/
    Vector3 forward = Vector3.up; /*結果の前ベクトル*/
    Vector3 front   = Vector3.forward; /*オブジェクト方向*/
    
    /*上計算*/
    v1.x = 1.0f;/*半径をおきえる*/

    if( centerDisable == true )
    {
      result  = Vector3.up;
      front   = Vector3.forward;
    }
    else
    {
      result = GetWorldUpper(pos , center , v1);/*ワールド半径から法線をだす*/
      
      /*前方向だす*/
      forward = center;
      forward += v1;
      front = Vector3.Cross(forward - center,result);     
      front.Normalize();;
      
    }

        
    ref_upper   = result;
    ref_forward = front;
    return true;
  }
  
  


  /******************************************************************************/
  //
  //  intのリストをシャッフル
  //
  /******************************************************************************/
  public static void ArrayShuffle(ref int[] array)
  {
    if(array == null) return;
    if(array.Length <=1) return;

    // Fisher-Yates shuffle: the int overload of Random.Range excludes its max, so i+index stays in
    // i..Length-1.
    for(int i = 0 ; i < array.Length - 1; ++i)
    {
      int index = Random.Range(0,array.Length - i);
      int tmp   = array[i];
      array[i] = array[i+index];
      array[i+index]  = tmp;
    }
  }
  
  //******************************
  //
  // サイコロ
  //
  //******************************
  //  data :　生存ポイントの配列
  //  length : 有効数 -1から配列数分に
  public static int Dice( int[] data , int length  )
  {

    int total = 0;
    int result = 0;

    if( length == -1 ) length = data.Length;

    // トータル値計算
    for( int i=0; i < length ; i++ )
    {
      total += data[i];
    }

    // ダイスを回す乱数生成
    int rndpos = (int)(Random.Range(0.0f,1.0f) * total );
    // A roll of exactly 1 counts as the last unit, so each roll lies from 0 to total - 1.
    if( rndpos >= total ) rndpos = total - 1;

    // 引く
    total = 0;
    result = -1;
    for( int i=0; i < length ; i++ )
    {
      total += data[i];
      // Uses >, so each entry wins on as many rolls as its weight; a weight of 0 wins only when
      // all are 0.
      if( total > rndpos )
      {
        result = i;
        break;
      }
    }

    return result;
    
  }

  //
  /// UVアニメーション
  //
  public static Vector2 UVAnimation( Vector2 v1 , float mag)
  {
    // 縦スクロールのマグニチュードのみ
    v1.y = v1.y + mag * Time.deltaTime;     // 縦スクロールの方向で
    if( v1.y <= 0.0f )
    {
      v1.y = v1.y % 1.0f;
      v1.y = 1.0f + v1.y;
    }
    if( v1.y >= 1.0f )
    {
      v1.y = v1.y % 1.0f;
    }

    return v1;
  }
}
