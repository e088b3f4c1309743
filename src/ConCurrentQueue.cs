/*
 * Wraps Queue<T> so every operation holds the same lock. Dequeue and Peek return default(T) when
 * the queue is empty, so a stored default value looks the same as an empty queue.
 */
using System.Collections.Generic;

public class ConCurrentQueue<T>
{
	/// <summary>
	/// An empty array used only as the lock object; being private, no outside code can lock on it.
	/// </summary>
	private byte[] lockVal;

	private Queue<T> queue;

	public ConCurrentQueue()
	{
		this.queue = new Queue<T>();
		this.lockVal = new byte[0];
	}

	public void Clear()
	{
		lock (this.lockVal)
		{
			this.queue.Clear();
		}
	}

	public T Dequeue()
	{
		lock (this.lockVal)
		{
			if (this.queue.Count > 0)
			{
				return this.queue.Dequeue();
			}
			return default(T);
		}
	}

	public void Enqueue(T item)
	{
		lock (this.lockVal)
		{
			this.queue.Enqueue(item);
		}
	}

	public T Peek()
	{
		lock (this.lockVal)
		{
			if (this.queue.Count > 0)
			{
				return this.queue.Peek();
			}
			return default(T);
		}
	}
}
