/*
 * Animates one title between selected (value 0) and unselected (value 1). Its y is round(v²·32),
 * so v 0.5 gives 8, and the tint dims to half brightness.
 */
using UnityEngine;
public class RankingTitle : MonoBehaviour {
float m_FadeSpd;
float m_FadeVal=1f;
	void Start () {
	}
	void Update () {
    m_FadeVal += m_FadeSpd;
    if (m_FadeVal>1f) {m_FadeVal=1f;}
    if (m_FadeVal<0f) {m_FadeVal=0f;}
    transform.SetLocalPosY(Mathf.Round(m_FadeVal*m_FadeVal*32));
    transform.SetLocalPosZ(m_FadeSpd<0f ? 0f : 10f);
    float Col = 1f-m_FadeVal*0.5f;
    GetComponent<MeshRenderer>().material.SetColor("_TintColor",new Color(Col,Col,Col,1f));
	}
  public void Fade (float Spd) {
    m_FadeSpd = Time.deltaTime * 60f * Spd;
  }
}
