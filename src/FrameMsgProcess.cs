/*
 * Queues frame messages from the server and passes them, oldest first, to NetManager.DoFrameMsg in
 * batches of at most twenty per Update call.
 */
using UnityEngine;
using System.Collections.Generic;
using usercmd;



public class FrameMsgProcess : Singleton<FrameMsgProcess> 
{
	

	private List<FrameMsg> _frameMsgPools;

	private int index = 0;

	private bool _blRunTimeInMobile = true;
	
	public FrameMsgProcess()
	{
		_blRunTimeInMobile = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;

	}
	

	

	public void AddFrameMsg(FrameMsgSync msg)
	{
		if (_frameMsgPools == null)
		{
			_frameMsgPools = new List<FrameMsg>();
		}

		if(msg.List == null || msg.List.Count == 0)
			return;
		
		_frameMsgPools.AddRange(msg.List);

		// Processing starts as soon as messages arrive, and anything past twenty waits for later
		// Update calls. With 45 queued, 20 run now and 25 remain.
		Update();
	}
	

	private void ProcessMsgInOneFrame()
	{
		int processCount = (_frameMsgPools.Count > 20) ? 20 : _frameMsgPools.Count;
		for (int i = 0; i < processCount; i++)
		{
			FrameMsg msg = _frameMsgPools[i];
			// Null entries are skipped but are still removed along with their batch.
			if (msg != null)
			{
				NetManager.instance.DoFrameMsg((int) msg.cmd, msg.Data);
			}
		}
		_frameMsgPools.RemoveRange(0, processCount);
	}

	private void ProcessMsgSvr30Frame()
	{
		
	}

	private void ProcessMsgByFrame()
	{
		
	}
	
	public void Update()
	{

		if (_frameMsgPools == null || _frameMsgPools.Count == 0)
		{
			return;
		}

		ProcessMsgInOneFrame();
	}

	public FrameMsg FindSameFrameMsgData(uint frame)
	{
		return null;
		
	}

	/// <summary>
	/// Returns the live queue, so any change the caller makes alters what gets processed.
	/// </summary>
	public List<FrameMsg> GetFrameMsg()
	{
		return _frameMsgPools;
	}

	
}
