/*
 * The registry of the running game's services, found by type.
 */
using System.Collections.Generic;

/// <summary>
/// Services are kept in registration order, and the same object is never added twice.
/// </summary>
public class GameServices
{
    private readonly List<object> services = new List<object>();

    public void Register(object service)
    {
        if (!services.Contains(service))
        {
            services.Add(service);
        }
    }

    public void Unregister(object service)
    {
        services.Remove(service);
    }

    public T GetService<T>() where T : class
    {
        TryGetService(out T service);
        return service;
    }

    public bool TryGetService<T>(out T service) where T : class
    {
        // The lookup returns the first service that is a T or derives from T. If none matches,
        // GetService returns null and TryGetService returns false.
        service = services.Find(s => s is T) as T;
        return service != null;
    }
}
