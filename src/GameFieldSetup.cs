/*
 * Dresses the playing field once at load: it gives GameSpriteProvider's eight border sprites, the
 * easy-mode sprite and the title sprite to named child renderers, then removes itself. It reads
 * the provider's statics, so GameSpriteProvider's Awake must have run before this Awake.
 */
using UnityEngine;

public class GameFieldSetup : MonoBehaviour
{
    void Awake()
    {
        Transform           theTransform=    transform;
        //外枠の取得
        Transform  theFrame=theTransform.Find( "FieldFrame" );
        Sprite[]            theSprite=      GameSpriteProvider.GetFieldFrame();

        // Sizes in world units: corners are 2 by 2, top and bottom edges 10 by 2, sides 2 by 10,
        // matching a 10-unit edge between the corners.
        Vector2             theSizeM=       new Vector2( 2,2 );
        Vector2             theSizeH=       new Vector2( 10,2 );
        Vector2             theSizeV=       new Vector2( 2,10 );

        SpriteRenderer      theRenderer;
        //外枠
        theRenderer=theFrame.Find( "FrameUL" ).GetComponent<SpriteRenderer>();
        // Array order follows the provider's 3x3 grid with the centre dropped: 0 to 2 the top row,
        // 3 and 4 the middle left and right, 5 to 7 the bottom row.
        theRenderer.sprite=theSprite[0];
        theRenderer.size=theSizeM;
        theRenderer=theFrame.Find( "FrameUC" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite=theSprite[1];
        theRenderer.size=theSizeH;
        theRenderer=theFrame.Find( "FrameUR" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite=theSprite[2];
        theRenderer.size=theSizeM;

        theRenderer=theFrame.Find( "FrameML" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite=theSprite[3];
        theRenderer.size=theSizeV;
        theRenderer=theFrame.Find( "FrameMR" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite=theSprite[4];
        theRenderer.size=theSizeV;

        theRenderer=theFrame.Find( "FrameDL" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite=theSprite[5];
        theRenderer.size=theSizeM;
        theRenderer=theFrame.Find( "FrameDC" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite=theSprite[6];
        theRenderer.size=theSizeH;
        theRenderer=theFrame.Find( "FrameDR" ).GetComponent<SpriteRenderer>();
        theRenderer.sprite=theSprite[7];
        theRenderer.size=theSizeM;

        theTransform.Find( "EasyDisplay" ).GetComponent<SpriteRenderer>().sprite=GameSpriteProvider.GetEasyDisp();

        Sprite              theTitle=       GameSpriteProvider.GetTitle();
        // Both title renderers share the same sprite.
        theFrame.Find( "Title1" ).GetComponent<SpriteRenderer>().sprite=theTitle;
        theFrame.Find( "Title2" ).GetComponent<SpriteRenderer>().sprite=theTitle;

        // Only this component is removed; the GameObject and the sprites it assigned stay.
        Destroy( this );
    }
}
