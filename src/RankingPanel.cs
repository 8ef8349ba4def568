/*
 * Fills one ranking row, with rank, name, score and up to four character sprites, from a score
 * entry. Values are clamped for display: the name is cut to 16 characters, the score to
 * 0..99999990 and the rank to 0..9999. A null or non-registrable entry shows "::::" for rank and
 * score and hides all four sprites.
 */
using UnityEngine;

public class RankingPanel : MonoBehaviour
{
    public GameObject m_Main;
    public SFCGAsciiRenderer m_RankingAscii;
    public SFCGAsciiRenderer m_ScoreAscii;
    public SFCGAsciiRenderer m_NameAscii;
    public SFCGAsciiRenderer m_NoData;
    public SFCGSpriteRenderer[] m_PlayerSprite;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RefreshPanel(int Ranking, string Name, GameMain.ScoreEntry ScoreEntry)
    {
        string name = Name;
        // Name must not be null, since its Length is read directly.
        if (name.Length > 16)
        {
            name = name.Substring(0, 16);
        }
        int score = (ScoreEntry != null) ? ScoreEntry.m_Score : 0;
        score = Mathf.Min(score, 99999990);
        score = Mathf.Max(score, 0);
        int ranking = Ranking;
        ranking = Mathf.Min(ranking, 9999);
        ranking = Mathf.Max(ranking, 0);

        if (ScoreEntry == null || !ScoreEntry.m_Registrable)
        {
            m_RankingAscii.m_Text = "::::";
            m_NameAscii.m_Text = name;
            m_ScoreAscii.m_Text = "::::";
            m_PlayerSprite[0].m_Renderer.enabled = false;
            m_PlayerSprite[1].m_Renderer.enabled = false;
            m_PlayerSprite[2].m_Renderer.enabled = false;
            m_PlayerSprite[3].m_Renderer.enabled = false;
        }
        else
        {
            // A rank of 0 is shown with the same placeholder as a missing entry.
            m_RankingAscii.m_Text = (ranking != 0) ? ranking.ToString() : "::::";
            m_NameAscii.m_Text = name;
            m_ScoreAscii.m_Text = score.ToString();
            // Expects at least four character slots in the entry and four sprite renderers.
            for (int i = 0; i < 4; ++i)
            {
                switch (ScoreEntry.m_Character[i])
                {
                    case GameMain.ChrIndex.Non:
                        m_PlayerSprite[i].m_Renderer.enabled = false;
                        break;
                    case GameMain.ChrIndex.Clint:
                    case GameMain.ChrIndex.Annie:
                    case GameMain.ChrIndex.Dolis:
                    case GameMain.ChrIndex.Bullet:
                        m_PlayerSprite[i].m_Renderer.enabled = true;
                        // Sprite number = (character value − 1)·10 + 50, plus 2 for first place.
                        // For example, character value 2 at rank 1 gives 10 + 50 + 2 = 62.
                        m_PlayerSprite[i].m_SpriteNum = ((int)ScoreEntry.m_Character[i] - 1) * 10 + 50 + ((ranking == 1) ? (2) : (0));
                        // The character colour is doubled into the shader's _Atb value.
                        m_PlayerSprite[i].m_Renderer.material.SetFloat("_Atb", ScoreEntry.m_CharacterCol[i] * 2);
                        break;
                }
            }
        }
    }
}
