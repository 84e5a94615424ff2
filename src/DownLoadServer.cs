/*
 * Serves text configuration tables. A lazily created singleton fetches a named text asset from
 * AssetBundelPool and, by default, decrypts it with a fixed key through StreamHelper.Decrypt.
 * Failures are logged rather than thrown.
 */
using System;
using UnityEngine;
using Core.Kernel;


/// <summary>
/// 下载服务
/// </summary>
public class DownLoadServer : MonoBehaviour
{
	static DownLoadServer Instance;

	public static DownLoadServer GetInstance()
	{
		// The first call creates a GameObject named "downLoad" to host the component, and later
		// calls reuse it.
		if (Instance == null)
		{
			GameObject gameObject = new GameObject("downLoad");
			Instance = gameObject.AddComponent<DownLoadServer>();
		}

		return Instance;
	}

	public string Load(string txtName,bool isDecode =true)
	{
		var text = "";

		try
		{
			text = AssetBundelPool.GetTxtFileWithName(txtName);
            if (text == "")
            {
				         Debug.LogError("txtName====="+txtName+"配置表不存在");
					
            }

			// Decryption still runs when the text is empty. If the lookup or decryption throws,
			// the catch returns whatever text held at that moment, either "" or the
			// still-encrypted text.
			if (isDecode == true) {
				text = Internal_Decrypt(text);
			}
		}
		catch (Exception exception)
		{
			Debug.LogError("Load txtName = " + txtName + ",erro = " + exception);
		}

		return text;
	}


	private string Internal_Decrypt(string cipherText)
	{
		var AiD = "YOUR_CONFIG_DECRYPT_KEY";
		var key = AiD;
		return StreamHelper.Decrypt(cipherText, key);
	}


}
