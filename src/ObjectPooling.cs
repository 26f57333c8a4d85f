/*
 * Keeps unused objects on a stack, so New hands back the most recently stored one before
 * constructing a new one. The reset callback runs only on reuse, and the one-time callback only on
 * fresh construction.
 */
using System;
using System.Collections.Generic;

public class ObjectPooling<T> where T : class, new()
{
	private Stack<T> m_objectStack;

	private Action<T> m_resetAction;

	private Action<T> m_onetimeInitAction;

	public int Count
	{
		get
		{
			return m_objectStack.Count;
		}
	}

	public ObjectPooling(int initialBufferSize, Action<T> ResetAction = null, Action<T> OnetimeInitAction = null)
	{
		// initialBufferSize only sets the stack's capacity; no objects are created up front, so
		// Count starts at 0.
		m_objectStack = new Stack<T>(initialBufferSize);
		m_resetAction = ResetAction;
		m_onetimeInitAction = OnetimeInitAction;
	}

	public ObjectPooling()
	{
		m_objectStack = new Stack<T>();
		m_resetAction = null;
		m_onetimeInitAction = null;
	}

	public T New()
	{
		if (m_objectStack.Count > 0)
		{
			T pooled = m_objectStack.Pop();
			if (m_resetAction != null)
			{
				m_resetAction(pooled);
			}
			return pooled;
		}
		T created = new T();
		if (m_onetimeInitAction != null)
		{
			m_onetimeInitAction(created);
		}
		return created;
	}

	public void Store(T obj)
	{
		// Store neither resets nor checks for duplicates; an object stored twice can be handed out
		// twice by New.
		m_objectStack.Push(obj);
	}
}
