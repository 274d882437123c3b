/*
 * Lets an implementer accept an integer index and expose its RectTransform.
 */
using UnityEngine;

public interface IStateRectransform
{
    void SetIndex(int index);

    RectTransform GetRectTransform();
}
