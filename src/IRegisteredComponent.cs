/*
 * Lets a component report the base class type it registers under.
 */
using UnityEngine;

public interface IRegisteredComponent
{
    System.Type GetRegisteredComponentBaseClassType();  
}
