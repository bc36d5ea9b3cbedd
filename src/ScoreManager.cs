/*
 * Loads, shows and saves a table of eight best results through UserDataManager's byte storage,
 * plus a ninth display for a result that did not enter it. Results are stored as 32000 minus the
 * result, so a smaller result becomes a larger stored score.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public  NumberDisplay[]     itsNumberDisplay=new NumberDisplay[8];
    public  HighscoreGroupMotor itsGroupMotor;
    public  GameObject[]        itsDot=new GameObject[8];
    public  GameObject          itsLabel;

    HighScoreTable  itsHighScore=new HighScoreTable( 8 );
    readonly int    itsRecordOffset=32000;
    UserDataManager itsUserData;
    
    void Awake()
    {
        itsUserData=GetComponent<UserDataManager>();
    }
    void Start()
    {
        byte[]  theByte=itsUserData.ReadBytes();
        // Only a 15-byte record is loaded; anything else, including no data, clears the table.
        if( (theByte!=null)&&(theByte.Length==15) )
        {
            itsHighScore.LoadByteArrey( theByte,15 );
            int     theScore;
            for( int i=0 ; i<8 ; i++ )
            {
                theScore=itsHighScore[i];
                // Slots holding zero or less count as empty and stay hidden.
                if( 0<theScore )
                {
                    // Subtracting again restores the result: stored 31880 shows as 120.
                    itsNumberDisplay[i].SetValue( itsRecordOffset-theScore );
                    itsDot[i].SetActive( true );
                    if( i==0 ) itsLabel.SetActive( true );
                }
            }
        }
        else
        {
            itsHighScore.ClearTable();
        }
    }
    public void GameStarted()
    {
        //ゲームオーバー表示をリセット
        itsNumberDisplay[8].ResetValue();
        //チェック表示
        itsDot[8].SetActive( false );
    }
    public void NewResult( int theResult )
    {
        if( itsHighScore.TestScore( itsRecordOffset-theResult ) )
        {
            (int theRank,bool isSame)=itsHighScore.GetUpdate();
            // When GetUpdate reports isSame, displays and saved bytes are left as they are, and
            // the rank still blinks.
            if( !isSame )
            {
                // Slots before theRank are untouched; each one from theRank on is redrawn from the
                // table.
                for( int i=theRank ; i<8 ; i++ )
                {
                    int     theScore=itsHighScore[i];
                    if( 0<theScore )
                    {
                        itsNumberDisplay[i].SetValue( itsRecordOffset-theScore );
                        itsDot[i].SetActive( true );
                    }
                }
                if( theRank==0 ) itsLabel.SetActive( true );
                byte[]      theByte=itsHighScore.MakeByteArrey( 15 );
                itsUserData.WriteBytes( theByte );
            }
            itsNumberDisplay[theRank].Blink( 7 );
        }
        else
        {
            // A result that does not enter the table appears on display 8 as its raw value.
            itsNumberDisplay[8].SetValue( theResult );
            itsNumberDisplay[8].Blink( 7 );
            itsDot[8].SetActive( true );
        }
    }
}
