//! \brief  单例构造器
//! 
//! Usage:
//! 
//!   class FooBar
//!     public static FooBar Instance { get; }// Get only.
public class InstanceMaker<T> where T : new()
{
	private class Maker
	{
		/// <summary>
		/// Built the first time Instance is read, since the nested class is initialized on first
		/// use.
		/// </summary>
		internal static T instance = new T();
	}
	
	//! \brief  获取单例实例
	public static T Instance
	{
		get { return Maker.instance; }
	}
}
