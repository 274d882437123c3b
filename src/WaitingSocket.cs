/*
 * Buffers incoming messages by message id so that coroutines can wait for them in any order. Each
 * id holds at most one message, which a waiter copies into its own GameEventArgs and then removes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mahjong;
/// <summary>
/// 用来协调等待服务器发来的消息
/// 服务器发来的消息不一定按照request的顺序来，有的可能需要处理排序或者等待作为前置条件
/// </summary>

public class WaitingSocket : MonoBehaviour 
{
	private Dictionary<int, GameEventArgs> messageBuffer = new Dictionary<int, GameEventArgs>();

	//Socket響應訊息
	public void AddMessage(GameEventArgs data)
	{
		if(!messageBuffer.ContainsKey(data.messageId))
		{
			// A second message with the same id, arriving while one is still buffered, is logged
			// and dropped.
			messageBuffer.Add(data.messageId, data);	
		}
		else	//出现连续两次等待的消息
		{
			Debuger.LogError("需要修正，訊息ID："+(MessageTypeID)data.messageId);
		}
	}

	//得到响应
	public IEnumerator WaitingServer(GameEventArgs output)
	{
		while(!messageBuffer.ContainsKey(output.messageId))
		{
			yield return null;
		}
		output.data = messageBuffer[output.messageId].data;
		messageBuffer.Remove(output.messageId);
	}

	//多种响应其中一种就返还
	public IEnumerator WaitingOneOfMultiMessage(GameEventArgs output, List<int> messageIDs)
	{
		while(true)
		{
			// Ids are checked in list order each frame, so when several are buffered the first
			// listed one wins and the others stay in the buffer.
			foreach(int id in messageIDs)
			{
				if(messageBuffer.ContainsKey(id))
				{
					output.messageId = id;
					output.data = messageBuffer[id].data;
					messageBuffer.Remove(id);
					yield break;
				}
			}
			yield return null;
		}
	}

	public void Clean()
	{
		messageBuffer.Clear();
	}
}
