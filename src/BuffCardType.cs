/*
 * Lists buff card kinds, where none is 0 and ADVANCED_BET_KEY is 1.
 */
using UnityEngine;

public enum BuffCardType
{
    none = 0,
    ADVANCED_BET_KEY = 1, //流體(流動Token): 自動投注相關操作限制解除
}
