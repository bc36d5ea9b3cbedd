/*
 * Rotates a joint about its local z axis by a signed fraction of itsMoveAngle and keeps that
 * fraction for RefRate.
 */
using UnityEngine;

public class HingeMotor : MonoBehaviour
{
    public  float       itsMoveAngle;       //動作角度(度)
    //
    Transform   itsTransform;       //自分のトランスフォーム本体
    float       itsCurrentRate;     //現在の動作割合
    Vector3     itsCurrentAngle=Vector3.zero;   //角度
    float       itsMoveAngleR;      //角度(ラジアン)
    //
    void Awake()
    {   //自分のトランスフォームを取得
        itsTransform=transform;
        //角度をラジアンに変換
        itsMoveAngleR=itsMoveAngle*Mathf.Deg2Rad;
    }
    public void MovePosition( float theRate )
    {   //現在値の更新
        // Rate 1 gives +itsMoveAngle and -1 the opposite angle; x and y stay zero, replacing any
        // other local rotation.
        itsCurrentRate=theRate;
        //角度
        itsCurrentAngle.z=itsMoveAngle*itsCurrentRate;
        //角度の更新
        itsTransform.localEulerAngles=itsCurrentAngle;
    }
    public float RefRate()
    {   //現在割合
        return  itsCurrentRate;
    }
}
