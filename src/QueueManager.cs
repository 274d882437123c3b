/*
 * Holds named FIFO queues of any item type in one lazily created global instance. Each name maps
 * to a CustomQueue<T> stored as object, so callers must reuse the T the queue was created with or
 * the cast fails. A dequeue from a low queue asks producers to refill it. Requests on an empty
 * queue are parked until popWaitDequeueList replays them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CustomQueue<T>
{
	/// <summary>
	/// Threshold below which dequeue asks for more items; it does not cap how many items can be
	/// enqueued.
	/// </summary>
	public int limit;
	public Queue<T> queue = new Queue<T>(); 
}
public class QueueManager {
	// singleton for Global
	private static QueueManager mInstance = null;
	public static QueueManager instance
	{
		get 
		{
			if(mInstance == null){
				mInstance = new QueueManager();
			}
			return mInstance;
		}
	}
	public class QueueDelegate{
		public delegate void StringDelegate(string name);
		public delegate void StringObjectDelegate(string name, object obj);
	}
	QueueDelegate.StringObjectDelegate waitDequeueDelegate;
	QueueDelegate.StringDelegate queueIsNotEnoughDelegate;

	Dictionary<string, object> queueDictionary = new Dictionary<string, object>();
	List<KeyValuePair<string, object>> waitDequeueOrder = new List<KeyValuePair<string, object>>();
	public void registerWaitDequeueDelegate(QueueDelegate.StringObjectDelegate callback){
		// Removing first keeps each callback subscribed at most once, even when it is registered
		// repeatedly.
		this.waitDequeueDelegate -= callback;
		this.waitDequeueDelegate += callback;
	}
	public void unregisterWaitDequeueDelegate(QueueDelegate.StringObjectDelegate callback){
		this.waitDequeueDelegate -= callback;
	}

	public void registerQueueIsNotEnoughDelegate(QueueDelegate.StringDelegate callback){
		this.queueIsNotEnoughDelegate -= callback;
		this.queueIsNotEnoughDelegate += callback;
	}
	public void unregisterQueueIsNotEnoughDelegate(QueueDelegate.StringDelegate callback){
		this.queueIsNotEnoughDelegate -= callback;
	}

	public void createQueueIfNotExist<T>(string name, int queuelimit = 5){//有些隊列規定參數只有5格就先到先得，不用等下一步操作
		if(!queueDictionary.ContainsKey(name)){
			CustomQueue<T> tmp = new CustomQueue<T>();
			tmp.limit = queuelimit;
			queueDictionary.Add(name, tmp);
			// A new queue starts empty, so listeners are asked to fill it right away.
			if(this.queueIsNotEnoughDelegate != null){
				this.queueIsNotEnoughDelegate(name);
			}
		}
	}
	public void clearQueue<T>(string name){
		if(queueDictionary.ContainsKey(name)){
			CustomQueue<T> tmp = (CustomQueue<T>)queueDictionary[name];
			tmp.queue.Clear();
			// The entry itself is removed, so the name must be created again before any further
			// enqueue or dequeue.
			queueDictionary.Remove(name);
		}
	}
	public void enqueue<T>(string name, T queueObject){
		CustomQueue<T> tmpQueue = (CustomQueue<T>)queueDictionary[name];
        tmpQueue.queue.Enqueue(queueObject);
	}
	public void dumpQueue<T>(string name){
		CustomQueue<T> tmpQueue = (CustomQueue<T>)queueDictionary[name];
		if(tmpQueue.queue.Count > 0)
		{
			string msg = "Queue: ";
			List<T> tmpList = new List<T>(tmpQueue.queue);
			foreach(T item in tmpList)
			{
				msg += item.ToString() + ", ";
			}
			Debuger.Log(msg);
		}else{
			Debuger.Log("Queue: " + name + " is empty");
		}
	}
	public T dequeue<T>(string name, object onDequeueInfo){
		CustomQueue<T> tmpQueue = (CustomQueue<T>)queueDictionary[name];
        // Example with limit 5: a count of 3 fires the not-enough callback and still returns an
        // item; a count of 0 records the waiter and returns default(T); a count of 5 or more
        // dequeues without any callback.
        if(tmpQueue.queue.Count < tmpQueue.limit){
			if(tmpQueue.queue.Count == 0){
				this.waitDequeueOrder.Add(new KeyValuePair<string, object>(name, onDequeueInfo));
				if(this.queueIsNotEnoughDelegate != null){
					this.queueIsNotEnoughDelegate(name);
				}
				return default(T);
			}else{
				if(this.queueIsNotEnoughDelegate != null){
					this.queueIsNotEnoughDelegate(name);
				}
			}
		}
		return tmpQueue.queue.Dequeue();
	}
	public void popWaitDequeueList(string name){
		// Iterates a copy so entries can be removed from the list during the loop; matching
		// waiters are replayed in the order they were recorded.
		new List<KeyValuePair<string, object>>(this.waitDequeueOrder).ForEach(delegate(KeyValuePair<string, object> keyValuePair){
			if(keyValuePair.Key == name){
				this.waitDequeueDelegate(keyValuePair.Key, keyValuePair.Value);
				this.waitDequeueOrder.Remove(keyValuePair);
			}
		} );
	}
}
