/*
 * Keeps its GameObject alive across scene loads and, unless usePlatformLogin is set, loads the
 * scene at build index 1 at once; the virtual string-argument callbacks below are empty hooks that
 * subclasses can override.
 */
using UnityEngine;

using Platform;
using Network;
using LitJson;

public class PlatformBase : MonoBehaviour
{
	#region 变量声明
	public bool usePlatformLogin = false;	//玩家名账号
	#endregion

	/// <summary>
	/// 启动过程
	/// </summary>
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		if(usePlatformLogin)
		{

		}
		else
		{
            Application.LoadLevel(1);
		}
	}

	#region 响应接口
	public virtual void initFinished(string args)
	{
		
	}

	/// <summary>
	/// 这个地方要考虑账户切换，所以不能只用一个bool作为登陆成功与否的标志
	/// </summary>
	/// <param name="args"></param>
	public virtual void userLoggedin(string args)
	{

	}

	public virtual void userLoggedout(string args)
	{
		
	}
	
	public virtual void userLoginFail(string args)
	{
		
	}
	
	public virtual void buyResult(string args)
	{
		
	}
	#endregion
}
