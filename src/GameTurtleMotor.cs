/*
 * Animates one turtle piece on a 10 by 10 grid: placing it on a cell, sliding head and feet out
 * and in, walking to another cell, and flipping over and back. Each public action starts a named
 * coroutine that waits one frame, animates from Time values, then calls an end callback given to
 * Setup, with the flip using its own callback. Two flags gate Move, and Flip and Replace stop all
 * running coroutines, so an interrupted action never reports its end.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Animated turtle on the 10x10 field; Setup must run before any other call, since it fills the
/// transform, motor arrays and end callbacks.
/// </summary>
public class GameTurtleMotor : MonoBehaviour
{
    Transform       itsTransform;       //自分のトランスフォーム
    Transform       itsHeadTurret;      //ヘッドの回転部
    SlideMotor[]    itsSlideMotor=new SlideMotor[6];    //スライド機構
    HingeMotor[]    itsHingeMotor=new HingeMotor[4];    //ヒンジ機構

    Vector3     itsCurrentPosition; //現在位置
    /// <summary>
    /// Resting spot derived from the id in Setup; Replace returns the turtle here.
    /// </summary>
    Vector3     itsBasePosition;    //基準位置
    /// <summary>
    /// Target cell of the current or last move; Place sets it to the placed cell.
    /// </summary>
    Vector3     itsMovePosition;    //移動後位置

    int         itsHeadDirection;   //頭の向き
    /// <summary>
    /// Place sets this and Replace clears it; Move is refused while it is false.
    /// </summary>
    bool        itsPlaceFlag=false; //配置フラグ
    /// <summary>
    /// True from a granted Move until its sequence ends or a Flip or Replace clears it, so a second
    /// Move during a walk is refused.
    /// </summary>
    bool        itsMoveFlag=false;  //移動フラグ

    Action      itsActionEndSignal; //アニメーション終了通知
    Action      itsFlipEndSignal;   //フリップ終了通知

    public void Place( int thePosition )
    {   //配置
        itsPlaceFlag=true;  //配置フラグ
        //配置座標の割り出し
        itsCurrentPosition.x=thePosition%10;
        itsCurrentPosition.y=thePosition/10;
        //座標の適用
        itsTransform.localPosition=itsCurrentPosition;
        //移動後座標の書き出し
        itsMovePosition=itsCurrentPosition;
    }
    public void HeadOut( int theDirection )
    {   //向きの適用
        itsHeadDirection=theDirection;
        // Each direction step turns the head turret a further 90 degrees negative about z:
        // direction 1 gives -90, direction 2 gives -180.
        itsHeadTurret.localEulerAngles=new Vector3( 0, 0,-90*itsHeadDirection );
        //アニメーションの開始
        StartCoroutine( "HeadOutSequence" );
    }
    IEnumerator HeadOutSequence()
    {
        float   theMoveRate=0;
        //開始
        yield return null;
        //移動
        while( theMoveRate<1 )
        {   //割合
            // The rate climbs 2 per second, so extending takes about half a second; clamping to 1
            // makes the last frame land exactly on the extended pose, and HeadInSequence mirrors
            // this down to 0.
            theMoveRate+=2*Time.deltaTime;
            if( 1<theMoveRate ) theMoveRate=1;
            //ヘッドの移動
            for( int i=0 ; i<6 ; i++ ) itsSlideMotor[i].MovePosition( theMoveRate );
            yield return null;
        }
        //終了
        itsActionEndSignal();
    }
    public void HeadIn()
    {   //アニメーションの開始
        StartCoroutine( "HeadInSequence" );
    }
    IEnumerator HeadInSequence()
    {
        float   theMoveRate=1;
        //開始
        yield return null;
        //移動
        while( 0<theMoveRate )
        {   //割合
            theMoveRate-=2*Time.deltaTime;
            if( theMoveRate<0 ) theMoveRate=0;
            //ヘッドの移動
            for( int i=0 ; i<6 ; i++ ) itsSlideMotor[i].MovePosition( theMoveRate );
            yield return null;
        }
        //足を戻す
        for( int i=0 ; i<4 ; i++ ) itsHingeMotor[i].MovePosition( 0 );
        //終了
        itsActionEndSignal();
    }
    public void  Move( int theMovePosition )
    {   //配置移動済みか確認
        // A move is accepted only for a placed turtle that is not already walking; otherwise a
        // debug message shows both flags.
        if( itsPlaceFlag&&!itsMoveFlag )
        {   //移動フラグを設定
            itsMoveFlag=true;
            //移動後座標の割り出し
            itsMovePosition.x=theMovePosition%10;
            itsMovePosition.y=theMovePosition/10;
            //アニメーションの開始
            StartCoroutine( "MoveSequence" );
        }
        else
        {   //デバッグメッセージ
            InfoManager.ShowInfo( "Move Command denied. "+itsPlaceFlag+" "+itsMoveFlag,true );
        }
    }
    IEnumerator MoveSequence()
    {
        //開始
        yield return null;
        //移動
        {   //移動開始座標
            Vector3 theStartPosition=itsCurrentPosition;
            //移動量
            Vector3 theDisplacement=itsMovePosition-theStartPosition;
            float   theMoveDistance=theDisplacement.magnitude;
            //移動動作あり
            if( 0.05f<theMoveDistance )
            {   //移動単位の割り出し
                // Four steps per unit of straight-line distance, with 0.25 added before rounding:
                // one cell gives 4.25, so 4 steps; a 2.5-unit move gives 10.25, so 10. Distances
                // of 0.05 or less skip the walk and only snap to the target below.
                int     theMoveStep=Mathf.Max( Mathf.RoundToInt( theMoveDistance*4+0.25f ),1 );
                //ステップ
                for( int theStep=theMoveStep ; 0<theStep ; theStep-- )
                {   //ステップの座標
                    // Interpolation runs from the target back to the start, so as theStep counts
                    // down each segment advances toward the target; step 4 of 4 covers t=1 to
                    // 0.75, the first quarter of the way.
                    Vector3 theStepStart=Vector3.Lerp( itsMovePosition, theStartPosition,1.0f*theStep/theMoveStep );
                    Vector3 theStepEnd  =Vector3.Lerp( itsMovePosition, theStartPosition,1.0f*(theStep-1)/theMoveStep );
                    //足の開始量
                    float   theFootStart=itsHingeMotor[0].RefRate();
                    //足の終了量
                    float   theFootEnd=theStep%2*2-1;
                    //移動開始時間
                    float   theStepTime=Time.time;
                    //移動中
                    while( true )
                    {   // 1 frame pause
                        yield return null;
                        //進行度
                        float   thePhase=(Time.time-theStepTime)/0.25f;
                        // Each step lasts 0.25 seconds of Time.time; the frame that reaches the
                        // end breaks before moving, and the lines after the loop snap to the exact
                        // step end.
                        if( !( thePhase<1 ) ) break;
                        //移動
                        itsCurrentPosition=Vector3.Lerp( theStepStart, theStepEnd, thePhase );
                        //座標の更新
                        itsTransform.localPosition=itsCurrentPosition;
                        //足
                        {   //足の量
                            // Feet swing from wherever the front-left hinge last stood to +1 on
                            // odd steps and -1 on even ones, so successive steps alternate the
                            // stride; all four hinges get the same rate.
                            float   theFootRate=Mathf.Lerp( theFootStart, theFootEnd, thePhase );
                            //足の制御
                            itsHingeMotor[0].MovePosition( theFootRate );
                            itsHingeMotor[1].MovePosition( theFootRate );
                            itsHingeMotor[2].MovePosition( theFootRate );
                            itsHingeMotor[3].MovePosition( theFootRate );
                        }
                    }
                    //座標の確定
                    itsCurrentPosition=theStepEnd;
                    //座標の修正
                    itsTransform.localPosition=itsCurrentPosition;
                    //0.25安定
                    yield return new WaitForSeconds( 0.25f );
                }
            }
        }
        //終了
        {   //座標の確定
            // Whatever the step rounding, the final position is the exact target cell, and
            // clearing itsMoveFlag before the callback lets the callback issue the next Move.
            itsCurrentPosition=itsMovePosition;
            //座標の修正
            itsTransform.localPosition=itsCurrentPosition;
            //交通規制
            itsMoveFlag=false;
            //終了通知
            itsActionEndSignal();
        }
    }
    public void Flip()
    {   //フリップ
        // Stopping every coroutine cancels any walk or head motion in progress, whose end callback
        // then never fires.
        StopAllCoroutines();
        //アニメーションの開始
        StartCoroutine( "FlipSequence" );
    }
    IEnumerator FlipSequence()
    {
        //開始
        yield return null;
        //足を戻す
        for( int i=0 ; i<6 ; i++ ) itsSlideMotor[i].MovePosition( 0 );
        for( int i=0 ; i<4 ; i++ ) itsHingeMotor[i].MovePosition( 0 );
        //回転移動
        float   theFlipAngle=0;
        {   //向き
            Vector3 theFlipEuler=Vector3.zero;
            while( true )
            {   //変化量 1800 deg/sec
                // At 1800 degrees per second the half turn takes about 0.1 seconds; the break
                // leaves the lines below to set exactly 180.
                theFlipAngle+=1800.0f*Time.deltaTime;
                if( 180<=theFlipAngle ) break;  //フリップ回転終了
                theFlipEuler.y=theFlipAngle;
                itsTransform.localEulerAngles=theFlipEuler;
                yield return null;
            }
            //180度
            theFlipAngle=180;
            theFlipEuler.y=theFlipAngle;
            itsTransform.localEulerAngles=theFlipEuler;
        }
        //終了
        //交通規制
        itsMoveFlag=false;
        //終了通知
        itsFlipEndSignal();
    }
    public void Return()
    {   //アニメーションの開始
        StartCoroutine( "ReturnSequence" );
    }
    IEnumerator ReturnSequence()
    {
        //開始
        yield return null;
        //回転移動
        float   theFlipAngle=-180;
        {   //向き
            // Starting at -180, the same orientation where FlipSequence stopped, the turn
            // continues in the same sense back to 0.
            Vector3 theFlipEuler=new Vector3( 0,-180,0 );
            while( true )
            {   //変化量 1800 deg/sec
                theFlipAngle+=1800.0f*Time.deltaTime;
                if( 0<=theFlipAngle ) break;
                theFlipEuler.y=theFlipAngle;
                itsTransform.localEulerAngles=theFlipEuler;
                yield return null;
            }
            //0度
            theFlipAngle=0;
            theFlipEuler.y=theFlipAngle;
            itsTransform.localEulerAngles=theFlipEuler;
        }
        //終了
        //終了通知
        itsActionEndSignal();
    }
    public void Replace()
    {   //アニメーションの停止
        // Everything returns to the base pose: coroutines, position, motors, rotation and both
        // flags, so a later Move is refused until Place runs again.
        StopAllCoroutines();
        //座標の確定
        itsCurrentPosition=itsBasePosition;
        //座標の修正
        itsTransform.localPosition=itsCurrentPosition;
        //足戻す
        for( int i=0 ; i<6 ; i++ ) itsSlideMotor[i].MovePosition( 0 );
        for( int i=0 ; i<4 ; i++ ) itsHingeMotor[i].MovePosition( 0 );
        //回転解除
        itsTransform.localEulerAngles=Vector3.zero;
        //交通規制
        itsPlaceFlag=false;
        itsMoveFlag=false;
    }
    public void Setup( int theId, Action theActionEndSignal, Action theFlipEndSignal )
    {   //位置を設定
        // Ids alternate between two columns 17 units apart, x=-4 and x=13, and each pair of ids
        // sits one unit higher: id 3 rests at (13, -1.5).
        itsBasePosition=new Vector3( -4+(theId%2)*17,-2.5f+(theId/2),0 );
        itsCurrentPosition=itsBasePosition;
        //回調用関数
        itsActionEndSignal=theActionEndSignal;
        itsFlipEndSignal=theFlipEndSignal;
        //自分のトランスフォーム
        itsTransform=transform;
        itsTransform.localPosition=itsCurrentPosition;
        //ヘッド
        itsHeadTurret=itsTransform.Find( "HeadTurret" );
        //スライド機構
        itsSlideMotor[0]=itsHeadTurret.Find( "HeadBase" ).Find( "Head" ).GetComponent<SlideMotor>();
        itsSlideMotor[1]=itsHeadTurret.Find( "TailBase" ).Find( "Tail" ).GetComponent<SlideMotor>();
        itsSlideMotor[2]=itsTransform.Find( "FootBaseFL" ).Find( "FootHingeFL" ).Find( "FootFL" ).GetComponent<SlideMotor>();
        itsSlideMotor[3]=itsTransform.Find( "FootBaseFR" ).Find( "FootHingeFR" ).Find( "FootFR" ).GetComponent<SlideMotor>();
        itsSlideMotor[4]=itsTransform.Find( "FootBaseRL" ).Find( "FootHingeRL" ).Find( "FootRL" ).GetComponent<SlideMotor>();
        itsSlideMotor[5]=itsTransform.Find( "FootBaseRR" ).Find( "FootHingeRR" ).Find( "FootRR" ).GetComponent<SlideMotor>();
        //ヒンジ機構
        itsHingeMotor[0]=itsTransform.Find( "FootBaseFL" ).Find( "FootHingeFL" ).GetComponent<HingeMotor>();
        itsHingeMotor[1]=itsTransform.Find( "FootBaseFR" ).Find( "FootHingeFR" ).GetComponent<HingeMotor>();
        itsHingeMotor[2]=itsTransform.Find( "FootBaseRL" ).Find( "FootHingeRL" ).GetComponent<HingeMotor>();
        itsHingeMotor[3]=itsTransform.Find( "FootBaseRR" ).Find( "FootHingeRR" ).GetComponent<HingeMotor>();
    }
}
