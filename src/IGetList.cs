/*
 * Exposes a list through the non-generic IList returned by GetList.
 */
using UnityEngine;
using System.Collections;

public interface IGetList {
	IList GetList();
}
