/*
 * Keeps easy mode and its toggle in agreement, asking GameFieldController whether each change is
 * allowed.
 */
using UnityEngine;

public class EasyModeSetting : MonoBehaviour
{
    public  GameFieldController itsGameField;
    public  UiToggleSwitcher    itsToggle;

    bool    itsEasyMode;
    
    void Start()
    {   //適性に設定
        if( !itsGameField.SetEasyMode( itsEasyMode ) ) itsEasyMode=false;
        //表示を同期
        itsToggle.SetIsOn( itsEasyMode );
    }
    public void ChangeMode( bool theValue )
    {   //設定の確認
        if( itsGameField.SetEasyMode( theValue ) )
        {   //反映
            itsEasyMode=theValue;
        }
        else
        {   //元に戻す
            // A refused change puts the toggle back to the last accepted value, so the switch
            // matches the stored mode again.
            itsToggle.SetIsOn( itsEasyMode );
        }
    }
}
