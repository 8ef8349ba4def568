/*
 * Runs the pause menu on top of MenuBase. In the Operation step it moves the cursor and, after a
 * short input delay, turns cancel or submit into one of three coroutines: resume play, open
 * options, or ask to return to the title. Each choice sets the step to Wait, so input stops until
 * the coroutine ends. A declined title dialog restores Operation.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MenuBase {
    private int m_FrameSkipTimer;

    private void Update()
    {
        switch(m_Step)
        {
        case Step.Operation:
            UpdateCursor();
            // Input is ignored while the counter is 0 through 4, so the first five Operation
            // frames cannot make a choice.
            if(m_FrameSkipTimer > 4)
            {
                if(m_Input . TrgCancel())
                {
                    SetActivePanel(0);
                    SoundManager . StartSound(16464);
                    // Coroutines are started by name, so renaming a method means changing these
                    // strings too.
                    StartCoroutine("RetrunGame");
                    m_Step = Step . Wait;
                    return;
                }
                else
                {
                    if(m_Input . TrgSubmit())
                    {
                        switch(m_Cursor)
                        {
                        case 0:
                            StartCoroutine("RetrunGame");
                            m_Step = Step . Wait;
                            break;
                        case 1:
                            StartCoroutine("GoOption");
                            m_Step = Step . Wait;
                            break;
                        case 2:
                            StartCoroutine("GoTitle");
                            m_Step = Step . Wait;
                            break;
                        }
                        // This sound plays for any cursor value, including ones without a matching
                        // case.
                        SoundManager . StartSound(16389);
                    }
                }
            }
            m_FrameSkipTimer++;
            break;
        }
    }
    public IEnumerator RetrunGame()
    {
        m_Panel [ 0 ] . SetSubmit(true);
        yield return new WaitForSeconds(0.5f);
        Common.ClearButtonCaption();
        m_MainMenu . UnLoadScene();
    }
    public IEnumerator GoOption()
    {
        m_Panel [ m_Cursor ] . SetSubmit(true);
        yield return new WaitForSeconds(0.5f);
        Common.ClearButtonCaption();
        m_MainMenu . ChangeMenu(MainMenu.MenuType.Option);
    }
    public IEnumerator GoTitle()
    {
        m_Panel [ m_Cursor ] . SetSubmit(true);
        yield return new WaitForSeconds(0.5f);
        Common.ClearButtonCaption();
        // The highlight is cleared before the dialog opens, so declining returns to an
        // unhighlighted panel.
        m_Panel [ m_Cursor ] . SetSubmit(false);
        Common.SetDialogText("DialogToTitle");
        while(Common.isDialogEnable())
        {
            yield return null;
        }
        if(Common.GetDialogResult())
        {
            m_MainMenu . LoadScene("Title");
        }
        else
        {
            m_Step = Step.Operation;
        }
    }
}
