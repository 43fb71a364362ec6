/*
 * Shows the latest Unity log messages in a label and survives scene loads. HandleLog only queues
 * the message and sets a flag, and Update rebuilds the label once per frame when that flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogViewer : Singleton<LogViewer> {
	public UILabel label;
	public Queue<string> lstLog = new Queue<string>();
	public int logSize = 10;
	bool logUpdated = false;

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if (logUpdated) {
			UpdateUI();
			logUpdated = false;
		}
	}

	void OnEnable () {
		Application.logMessageReceived += HandleLog;
	}

	void OnDisable () {
		Application.logMessageReceived -= HandleLog;
	}

	void HandleLog (string logString, string stackTrace, LogType type) {
		logUpdated = true;
		lstLog.Enqueue (logString);
		// The oldest message is dropped once the queue reaches logSize + 1, so with 10 at most 10
		// lines stay.
		if (lstLog.Count == logSize + 1) {
			lstLog.Dequeue();
		}
	}

	void UpdateUI () {
		label.text = string.Empty;
		foreach(string item in lstLog) {
			label.text += item;
			label.text += "\n";
		}
	}

}
