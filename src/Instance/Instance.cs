/*
 * Provides a generic lazy singleton in which the model type chosen as TModel decides how the
 * cached T is obtained. Instance<TModel, T>.instance creates that model once and hands it the
 * cached reference by ref on every access. New<T> constructs T with new. Empty<T> and Result<T>
 * reuse a live MonoBehaviour, then search the scene, then create or load one.
 */
using System;
using Object = UnityEngine.Object;
using GameObject = UnityEngine.GameObject;

//! \brief  单例模式初始化
//! 
//! Usage:
//!
//!   class : Instance<class, T>.IInstance { public T GetInstance(ref T instance) { ... } }
//!   instance = Instance<class, T>.instance;
public class Instance<TModel, T>
    where TModel : class, Instance<TModel, T>.IInstance, new()
    where T : class
{
    public interface IInstance
    {
        //! \brief  获取单例实例
        T GetInstance(ref T instance);
    }

    public static T instance
    {
        get
        {
            var current = model;
            if (current == null)
            {
                current = new TModel();
                model = current;
            }
            // Passing the static field by ref lets the model replace the cached object, for
            // example one whose GameObject was destroyed.
            return current.GetInstance(ref Instance<TModel, T>.t);
        }
    }

    /// <summary>
    /// Static fields exist separately for each closed generic type, so each TModel and T pair keeps
    /// its own cache.
    /// </summary>
    private static T t = null;
    private static TModel model;
}

namespace Instance
{
    public class New<T> : Instance<New<T>, T>, Instance<New<T>, T>.IInstance where T : class, new()
    {
        T Instance<New<T>, T>.IInstance.GetInstance(ref T instance)
        {
            var newInstance = instance;
            if (newInstance == null)
                instance = newInstance = new T();
            return newInstance;
        }
    }
}

namespace Instance.MonoBehaviour
{
    //! 空
    //! Class | Class : Instance.MonoBehaviour.Empty<T>.MonoBehaviour
    //! static T instance { get; }
    public class Empty<T> : Instance<Empty<T>, T>.IInstance
        where T : UnityEngine.MonoBehaviour
    {
        public T GetInstance(ref T instance)
        {
            // Unity's overloaded equality treats destroyed objects as null, so a destroyed cache
            // falls through to the scene search.
            if (instance != null && instance.gameObject != null)
                return instance;
            // 从场景获取
            instance = Object.FindObjectOfType<T>();
            if (instance != null)
                return instance;

            // 创建单例对象
            instance = (new GameObject(typeof(T).Name)).AddComponent<T>();
            return instance;
        }

        public class MonoBehaviour : UnityEngine.MonoBehaviour
        {
            public static T instance
            {
                get { return Instance<Empty<T>, T>.instance; }
            }
        }
    }

    //! 结果
    public class Result<T> : Instance<Empty<T>, T>.IInstance where T : UnityEngine.MonoBehaviour
    {
        public T GetInstance(ref T instance)
        {
            if (instance != null && instance.gameObject != null)
                return instance;
            // 从场景获取
            instance = Object.FindObjectOfType<T>();
            if (instance != null)
                return instance;

            // 从Resources加载
            var prefab = UnityEngine.Resources.Load<T>(typeof(T).Name);
            // Loads a prefab whose Resources path equals T's name; if none exists, the cache is
            // set to null and null is returned.
            instance = prefab != null ? Object.Instantiate(prefab) : null;
            return instance;
        }
    }
}
