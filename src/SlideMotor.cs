/*
 * Slides a part along its local y axis between a retracted depth and its extended position.
 */
using UnityEngine;

public class SlideMotor : MonoBehaviour
{
    public      float       itsRestPoint;       //静止深度
    Vector3     itsCurrentPosition=new Vector3( 0,0,0 );    //座標
    Transform   itsTransform;       //自分のトランスフォーム本体
    
    void Awake()
    {   //自分のトランスフォームを取得
        itsTransform=transform;
    }
    void Start()
    {   //位置の初期化
        itsCurrentPosition.y=-itsRestPoint;     //現在位置を保管
        itsTransform.localPosition=itsCurrentPosition;  //位置を設定
    }
    public void MovePosition( float theRate )
    {   //割合から位置を計算
        // Rate 0 sits at -itsRestPoint and rate 1 at 0; with a rest point of 0.4, rate 0.5 gives
        // -0.2.
        itsCurrentPosition.y=-itsRestPoint*(1-theRate);
        itsTransform.localPosition=itsCurrentPosition;  //位置を設定
    }
}
