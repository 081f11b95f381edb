/*
 * Passes a button click on as SendMessage to the method named by functionName, sent to the
 * button's parent or root object.
 */
using UnityEngine;

public class GameButtonManager : MonoBehaviour
{
	// ボタンを押したときに呼ぶ関数名
	public string functionName;
	
	// ゲームコントローラに渡す引数
	public int intArgument = 0;
	public string strArgument;
	
	// trueであるか調べる場合に使う、ボタンの親があるかどうか
	public bool parentFlg;
	
	//=================================================
	
	void OnClick()
	{
		// 関数名が登録されてなければリターン
		if (functionName == string.Empty)
		{
			return;
		}
		
		// ボタンから見てアタッチされている値で、ルートを取得する
		GameObject gameobj;
		if (parentFlg) {
			gameobj = this.gameObject.transform.parent.gameObject;
		}
		else {
			gameobj = this.gameObject.transform.root.gameObject;
		}
		
		// 指定した関数を呼ぶ
		if (intArgument != 0 && strArgument != string.Empty)
		{
			string[] args;
			string arg1 = intArgument.ToString();
			args = new string[]{arg1, strArgument};
			gameobj.SendMessage(functionName, args);
		}
		else if (intArgument != 0)
		{
			gameobj.SendMessage(functionName, intArgument);
		}
		else if (strArgument != string.Empty)
		{
			gameobj.SendMessage(functionName, strArgument);
		}
		else
		{
			gameobj.SendMessage(functionName);
		}
	}
}
