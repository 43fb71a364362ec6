/*
 * Runs whatever handler backEvent holds when Escape is released.
 */
using UnityEngine;
using System;

public class BackButton : Singleton<BackButton>
{
    public Action backEvent;

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            if(backEvent != null)
                backEvent();
        }
    }
}
