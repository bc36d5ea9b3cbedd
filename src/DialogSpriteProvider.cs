/*
 * Cuts one dialog texture into UI sprites in Awake and shares them through static getters. Every
 * sprite uses a centred pivot, 200 pixels per unit and a full-rect mesh, and the ones meant to
 * stretch get a nine-slice border. The getters return the stored arrays themselves, so a change to
 * an element is seen by every caller, and entries stay null until Awake has run.
 */
using UnityEngine;

public class DialogSpriteProvider : MonoBehaviour
{
    public Texture2D    itsBaseTexture;
    
    static Sprite[]     itsButtons=new Sprite[8];
    static Sprite[]     itsTabLabel=new Sprite[4];
    static Sprite[]     itsCheckBox=new Sprite[2];
    static Sprite[]     itsSlider=new Sprite[3];
    static Sprite[]     itsToggle=new Sprite[2];
    static Sprite[]     itsUiLabel=new Sprite[2];
    static Sprite[]     itsFrame=new Sprite[2];
    static Sprite       itsEasyModeHelp;
    static Sprite       itsTabLine;
    static Sprite       itsPlane;

    void Awake()
    {
        Vector2     thePivot=new Vector2( 0.5f,0.5f );
        float       theUiPPM=200;
        SpriteMeshType  theMesh=SpriteMeshType.FullRect;
        // A 16-pixel border on each side keeps the corners of a 60-pixel cell from stretching; the
        // frames, the plane, the tab line and the sliced buttons use it.
        Vector4     theButtonSlice=new Vector4( 16,16,16,16 );
        // A nine-pixel border, used here only by the first slider sprite.
        Vector4     theFrameSlice=new Vector4( 9,9,9,9 );
        //ボタン各位置
        for( int i=0 ; i<4 ; i++ )
        {   //通常
            // Rows run from the top of the texture down: i=0 gives y=194 and i=3 gives y=2, each
            // 60-pixel cell inset 2 pixels in a 64-pixel grid.
            int     theY=(3-i)*64+2;
            Rect    theRect=new Rect( 4*64+2,theY,60,60 );
            // Indices 0 to 3 hold the plain buttons from column 4 and 4 to 7 hold the sliced ones
            // from column 2, so plain index i pairs with 4+i.
            itsButtons[i]=Sprite.Create( itsBaseTexture,theRect,thePivot,theUiPPM,0,theMesh );
            //クリック
            theRect=new Rect( 2*64+2,theY,60,60 );
            itsButtons[4+i]=Sprite.Create( itsBaseTexture,theRect,thePivot,theUiPPM,0,theMesh,theButtonSlice );
            //ラベル
            theRect=new Rect( 2,theY,60+64,60 );
            // Tab labels span two grid columns, 124 pixels wide from x=2.
            itsTabLabel[i]=Sprite.Create( itsBaseTexture,theRect,thePivot,theUiPPM,0,theMesh );
        }
        //チェック
        itsCheckBox[0]=Sprite.Create( itsBaseTexture,new Rect( 5*64+2,20*4+2,36,36 ),thePivot,theUiPPM,0,theMesh );
        itsCheckBox[1]=Sprite.Create( itsBaseTexture,new Rect( 5*64+2+46,20*4+2+6,24,24 ),thePivot,theUiPPM,0,theMesh );
        //スライダー
        itsSlider[0]=Sprite.Create( itsBaseTexture,new Rect( 5*64+2,10*4+2,36,36 ),thePivot,theUiPPM,0,theMesh,theFrameSlice );
        // Both slider entries point to one sprite object.
        itsSlider[1]=itsSlider[0];
        itsSlider[2]=Sprite.Create( itsBaseTexture,new Rect( 5*64+2+40,10*4+2,36,36 ),thePivot,theUiPPM,0,theMesh );
        //スイッチ
        itsToggle[0]=Sprite.Create( itsBaseTexture,new Rect( 5*64+2+2,1*4,32,32 ),thePivot,theUiPPM,0,theMesh );
        itsToggle[1]=Sprite.Create( itsBaseTexture,new Rect( 5*64+2+2+48,1*4+4+4,16,16 ),thePivot,theUiPPM,0,theMesh );
        //タイトル・ラベル
        itsUiLabel[0]=Sprite.Create( itsBaseTexture,new Rect( 5*64+2,3*64+2,60,60 ),thePivot,theUiPPM,0,theMesh );
        // This label is a tall strip, 28 by 252 pixels, at x=482.
        itsUiLabel[1]=Sprite.Create( itsBaseTexture,new Rect( 480+2,2,28,63*4 ),thePivot,theUiPPM,0,theMesh );
        //ダイアログ枠
        itsFrame[0]=Sprite.Create( itsBaseTexture,new Rect( 3*64+2,1*64+2,60,60 ),thePivot,theUiPPM,0,theMesh,theButtonSlice );
        itsFrame[1]=Sprite.Create( itsBaseTexture,new Rect( 3*64+2,0*64+2,60,60 ),thePivot,theUiPPM,0,theMesh,theButtonSlice );
        //イージーモードの説明
        itsEasyModeHelp=Sprite.Create( itsBaseTexture,new Rect( 5*64+2,2*64+2,156,60 ),thePivot,theUiPPM,0,theMesh );
        //説明左の線
        itsTabLine=Sprite.Create( itsBaseTexture,new Rect( 3*64+2,3*64+2,60,60 ),thePivot,theUiPPM,0,theMesh,theButtonSlice );
        //ダイアログ平面
        itsPlane=Sprite.Create( itsBaseTexture,new Rect( 3*64+2,2*64+2,60,60 ),thePivot,theUiPPM,0,theMesh,theButtonSlice );
    }
    public static Sprite[] GetButtons()
    {   //ボタン
        return  itsButtons;
    }
    public static Sprite[] GetTabLabel()
    {   //ラベル
        return  itsTabLabel;
    }
    public static Sprite[] GetCheckBox()
    {   //チェック
        return  itsCheckBox;
    }
    public static Sprite[] GetSlider()
    {   //スライダー
        return  itsSlider;
    }
    public static Sprite[] GetToggle()
    {   //トグル
        return  itsToggle;
    }
    public static Sprite[] GetUiLabel()
    {   //ダイアログ・ラベル
        return  itsUiLabel;
    }
    public static Sprite[] GetFrame()
    {   //ダイアログ枠
        return  itsFrame;
    }
    public static Sprite GetEasyModeHelp()
    {   //イージーモードの説明
        return  itsEasyModeHelp;
    }
    public static Sprite GetTabLine()
    {   //説明左の線
        return  itsTabLine;
    }
    public static Sprite GetPlane()
    {   //ダイアログ平面
        return  itsPlane;
    }
}
