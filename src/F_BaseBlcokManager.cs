/*
 * A pooled board block that tracks the line point it belongs to and returns itself to the object
 * pool when the stage is cleared or reset. It listens to the undo, clear and reset events while
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EVVONEX;

public class F_BaseBlcokManager : MonoBehaviour
{
    public string poolItemName = "BaseBlock";
    /// <summary>
    /// Index of the drawn line point on this block; -1 means no point.
    /// </summary>
    public int _pointNum = -1;

    private void OnEnable()
    {
        EventManager.OnUndoDrawLine += UndoDrawLine;
        EventManager.OnClearStage += ClearStage;
        EventManager.OnResetStage += EraseBlock;
    }

    private void OnDisable()
    {
        EventManager.OnUndoDrawLine -= UndoDrawLine;
        EventManager.OnClearStage -= ClearStage;
        EventManager.OnResetStage -= EraseBlock;
    }

    private void UndoDrawLine(int pos)
    {
        // Undo back to position 3 clears a block holding point 5 but keeps one holding point 3 or
        // lower.
        if (_pointNum > pos)
        {
            _pointNum = -1;
        }
    }

    private void ClearStage()
    {
        // Lets the "Clear" animation play for 1.5 seconds before the block goes back to the pool.
        gameObject.GetComponent<Animator>().SetTrigger("Clear");
        StartCoroutine(Wait(1.5f));
    }

    public IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        ObjectPool.Instance.PushToPool(poolItemName, gameObject, null);
    }

    private void EraseBlock()
    {
        _pointNum = -1;
        ObjectPool.Instance.PushToPool(poolItemName, gameObject, null);
    }
}
