/*
 * Holds note text, an author name, date and time strings and a scroll position as serialized
 * fields on a scene object; it defines no methods, so it only stores data.
 */
using System;
using UnityEngine;

/// <summary>
/// コメントを書けるコンポーネント
/// 機能はほぼなし、Scene内にコメントを書く場合に使用します。
/// </summary>
[Serializable]
[AddComponentMenu("nn/nnTools/nnComment")]
public class Comment : MonoBehaviour {

    //エディタ拡張の説明読んでください
    [SerializeField]
    public bool Created = false;

    //記述内容はここに入ります
    [SerializeField]
    public string MyString = "コメントをここに記入してください";
    [SerializeField]
    public string MyString2 = "コメントをここに記入してください";

    //記述者名はここに入ります
    [SerializeField]
    public string UserName = "ユーザ名";

    [SerializeField]
    public string UpdateDate = "日付";
    [SerializeField]
    public string UpdateTime = "日付";
    [SerializeField]
    public string UpdateTimeDate = "日付";

    //エディタ拡張の変数が邪魔なのでため息
    public float OldY = 0;

    /// <summary>
    /// Starts at (0, 0), since new Vector2() zero-initialises both components.
    /// </summary>
    public Vector2 scrollPosition = new Vector2();

}
