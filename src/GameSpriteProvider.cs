/*
 * Cuts the game texture into field and UI sprites in Awake and hands them out through static
 * getters. Getters return the stored arrays themselves, so element changes are shared by every
 * caller, and all entries stay null until Awake has run.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour
{
    public Texture2D    itsBaseTexture;
    
    static Sprite[]     itsTurtle=new Sprite[5];
    static Sprite[]     itsNumber=new Sprite[15];
    static Sprite[]     itsFieldFrame=new Sprite[8];
    static Sprite[]     itsUiButtons=new Sprite[24];
    static Sprite[]     itsUiDigits=new Sprite[12];
    static Sprite[]     itsAbortNote=new Sprite[2];
    static Sprite       itsUiDot;
    static Sprite       itsExitEffect;
    static Sprite       itsHighscoreLabel;
    static Sprite       itsEasyDisp;
    static Sprite       itsTitle;
    
    void Awake()
    {
        Vector2     thePivot=new Vector2( 0.5f,0.5f );
        // At 96 pixels per unit a 60-pixel turtle tile is 0.625 units across.
        float       theFieldPPM=96;
        // UI sprites use 200 pixels per unit; the easy-mode sprite instead uses half the field
        // density, 48, so its 188 by 92 cut covers about 3.9 by 1.9 units.
        float       theUiPPM=200;
        SpriteMeshType  theMesh=SpriteMeshType.FullRect;
        // A 4.5-pixel border on each side of a 10-pixel tile leaves only the middle pixel to
        // stretch when a frame piece is resized.
        Vector4     theFrameBorder=new Vector4( 4.5f,4.5f,4.5f,4.5f );
        //タートル各姿勢
        //通常
        itsTurtle[0]=Sprite.Create( itsBaseTexture,new Rect( 2,2,60,60 ),thePivot,theFieldPPM,0,theMesh );
        //反転
        itsTurtle[1]=Sprite.Create( itsBaseTexture,new Rect( 2,2+64,60,60 ),thePivot,theFieldPPM,0,theMesh );
        //障害
        itsTurtle[2]=Sprite.Create( itsBaseTexture,new Rect( 2,2+128,20,20 ),thePivot,theFieldPPM,0,theMesh );
        //復帰
        itsTurtle[3]=Sprite.Create( itsBaseTexture,new Rect( 2+24,2+128,20,20 ),thePivot,theFieldPPM,0,theMesh );
        //クリア
        itsTurtle[4]=Sprite.Create( itsBaseTexture,new Rect( 2+48,2+128,12,12 ),thePivot,theFieldPPM,0,theMesh );
        //スコア表示用数字
        for( int i=0 ; i<15 ; i++ )
        {   //切り出し範囲
            // Digit cells sit 32 pixels apart on one row; for i=3 the cut is x=97, y=481, 30 by
            // 30.
            Rect    theRect=new Rect( 1+i*32,15*32+1,30,30 );
            itsNumber[i]=Sprite.Create( itsBaseTexture,theRect,thePivot,theFieldPPM,0,theMesh );
        }
        //外枠 3x3の中央を除く8枚
        for( int i=0 ; i<9 ; i++ )
        {   //中央は使わない
            if( i==4 ) continue;
            //切り出し範囲
            Rect        theRect=new Rect( 1+i%3*10,181-i/3*10,10,10 );
            // Rows go down the texture as i grows, so the top edge comes first, and skipping the
            // centre shifts later cells down one slot: i=5 cuts x=21, y=171 into slot 4, and i=8
            // fills slot 7, giving eight contiguous entries.
            int         theIndex=(i<4)?i:i-1;
            itsFieldFrame[theIndex]=Sprite.Create( itsBaseTexture,theRect,thePivot,theFieldPPM,0,theMesh,theFrameBorder );
        }
        //UIボタンの画像
        for( int j=0; j<4 ;j++ )
        {   for( int i=0; i<6 ;i++ )
            {   //切り出し範囲
                // Cells are 64 pixels apart and index i*4+j groups the four rows of each column,
                // so i=1, j=2 cuts x=194, y=66 into slot 6.
                Rect        theRect=new Rect( 4*32+2+i*32*2,6*32+2-j*32*2,60,60 );
                itsUiButtons[i*4+j]=Sprite.Create( itsBaseTexture,theRect,thePivot,theUiPPM,0,theMesh );
            }
        }
        //UI数値表示用数字
        for( int i=0 ; i<12 ; i++ )
        {   //切り出し範囲
            // UI digits are 40 by 60 and spaced 42 pixels apart, so digit i starts at x=1+42i.
            Rect    theRect=new Rect( 1+i*42,13*32+2,40,60 );
            itsUiDigits[i]=Sprite.Create( itsBaseTexture,theRect,thePivot,theUiPPM,0,theMesh );
        }
        //中止予告メッセージ
        itsAbortNote[0]=Sprite.Create( itsBaseTexture,new Rect( 2,12*32+2,316,28 ),thePivot,theUiPPM,0,theMesh );
        // The two abort-note strips are both 28 pixels tall and sit one 32-pixel row apart.
        itsAbortNote[1]=Sprite.Create( itsBaseTexture,new Rect( 2,11*32+2,188,28 ),thePivot,theUiPPM,0,theMesh );
        //UIドット
        itsUiDot=Sprite.Create( itsBaseTexture,new Rect( 15*32+24,13*32+2,8,8 ),thePivot,theUiPPM,0,theMesh );
        //出口エフェクト
        itsExitEffect=Sprite.Create( itsBaseTexture,new Rect( 64+2,2,60,60 ),thePivot,theFieldPPM,0,theMesh );
        //ハイスコア・ラベル
        itsHighscoreLabel=Sprite.Create( itsBaseTexture,new Rect( 10*32+2,13*32+2-48,188,44 ),thePivot,theUiPPM,0,theMesh );
        //イージーモードの説明
        itsEasyDisp=Sprite.Create( itsBaseTexture,new Rect( 10*32+2,8*32+2,188,92 ),thePivot,theFieldPPM*0.5f,0,theMesh );
        //Title
        itsTitle=Sprite.Create( itsBaseTexture,new Rect( 2,6*32+2,124,60 ),thePivot,theFieldPPM,0,theMesh );
    }
    public static Sprite[] GetTurtle()
    {   //タートル
        return  itsTurtle;
    }
    public static Sprite[] GetNumber()
    {   //数字フォント
        return  itsNumber;
    }
    public static Sprite[] GetFieldFrame()
    {   //フレーム
        return  itsFieldFrame;
    }
    public static Sprite[] GetUiButtons()
    {   //UIボタン
        return  itsUiButtons;
    }
    public static Sprite[] GetUiDigits()
    {   //数値表示
        return  itsUiDigits;
    }
    public static Sprite[] GetAbortNote()
    {   //中止予告メッセージ
        return  itsAbortNote;
    }
    public static Sprite GetExitEffect()
    {   //出口エフェクト
        return  itsExitEffect;
    }
    public static Sprite GetUiDot()
    {   //UIドット
        return  itsUiDot;
    }
    public static Sprite GetHighscoreLabel()
    {   //ハイスコア・ラベル
        return  itsHighscoreLabel;
    }
    public static Sprite GetEasyDisp()
    {   //イージーモードの説明
        return  itsEasyDisp;
    }
    public static Sprite GetTitle()
    {   //Title
        return  itsTitle;
    }
}
