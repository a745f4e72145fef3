/*
 * Drives states registered under struct keys, each with optional start, update and complete
 * actions. SetState runs the old state's complete action and then the new state's start action.
 * Update forwards to the current state's update once a state has been set. Nothing here ticks by
 * itself, so the owner must call Update, for example every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FSMforSomething : StateMachine<SomethingState>
{
    public void initFSM()
    {
    }
}


public class StateMachine<T> where T : struct
{
    /*
     * Private.
     */
    Dictionary<T, StateBehaviour> stateTable = new Dictionary<T, StateBehaviour>();

    public T crntState;
    StateBehaviour crntSB;

    IDisposable delayTimer;
    IDisposable waitTimer;

    /*
    * Public.
    */
    public void Add(T key, Action start = null, Action update = null, Action complete = null)
    {
        // Dictionary.Add throws when the key is already registered. Missing actions become no-ops
        // in StateBehaviour.
        stateTable.Add(key, new StateBehaviour(start, update, complete));
    }

    /// <summary>
    /// Re-entering the running state is ignored. Before any state has started, or after Clear, even
    /// the default-valued crntState can be entered.
    /// </summary>
    public void SetState(T key)
    {
        // Only a running state can be the same state.
        if (crntSB != null && crntState.Equals(key))
        {
            Debug.Log("Same state:" + key);
            return;
        }

        if (crntSB != null)
        {
            crntSB.Complete();
        }

        crntSB = stateTable[key];
        crntState = key;
        crntSB.Start();
    }

    public T GetState()
    {
        return crntState;
    }

    public void Update()
    {
        if (crntSB == null)
        {
            return;
        }

        crntSB.Update();
    }

    public void Clear()
    {
        stateTable.Clear();
        crntSB = null;
    }

    class StateBehaviour
    {
        readonly Action startAct;
        readonly Action updateAct;
        readonly Action completeAct;

        public StateBehaviour(Action start = null, Action update = null, Action complete = null)
        {
            startAct = start ?? (() => { });
            updateAct = update ?? (() => { });
            completeAct = complete ?? (() => { });
        }

        public void Start()
        {
            startAct();
        }

        public void Update()
        {
            updateAct();
        }

        public void Complete()
        {
            completeAct();
        }
    }
}
