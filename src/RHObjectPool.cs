/*
 * Keeps created objects on a stack. The constructor creates count objects through the factory, and
 * pop creates another count whenever the stack is empty.
 */
using System.Collections.Generic;

/// <summary>
/// Generic object pool.
/// </summary>

public class RHObjectPool<T> where T : class
{	
	public delegate T Func();
	
	private short count = 0;
	private Func createFunc;
		
	private Stack<T>	objects;
	
	public RHObjectPool(short count, Func createFunction)
	{
		this.count = count;
		createFunc = createFunction;
		
		objects = new Stack<T>(this.count);
		Allocate();
	}
	
	private void Allocate()
	{
		for (int i = 0; i < count; ++i)
		{
			objects.Push(createFunc.Invoke());
		}
	}
	
	// - Public
	
	public T pop()
	{
		// With count 0 nothing is created here, and Pop throws on the empty stack.
		if (objects.Count <= 0)
		{
			Allocate();
		}
		
		return objects.Pop();
	}
	
	public void push(T obj)
	{
		objects.Push(obj);
	}
}
