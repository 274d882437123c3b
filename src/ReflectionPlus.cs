/*
 * Extension that caches each type's public fields on first request, so later calls reuse the same
 * array.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public static class ReflectionPlus{
	public static Dictionary < Type, FieldInfo[] > m_dicFields = new Dictionary< Type, FieldInfo[] >();
	public static FieldInfo[] GetFieldsPlus(this Type t){
		if(!m_dicFields.ContainsKey(t)){
			m_dicFields.Add(t, t.GetFields());
		}
		return m_dicFields[t];
	}
}
