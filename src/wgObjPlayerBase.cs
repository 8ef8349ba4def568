/*
 * Component holding a wgObjPlayer reference; Start and Update do nothing.
 */
using UnityEngine;

/*
 * ドローンと連結のためのオブジェクト
 */
public class wgObjPlayerBase : MonoBehaviour {
    public wgObjPlayer m_Player;

    /*
     * 初期化
     */
    void Start () {
	}
	
	/*
     * 毎トーク
     */
	void Update () {
	}
}
