/*
 * A timer driven by the caller's per-frame Update calls. It adds up Time.deltaTime and runs the
 * callback once the sum reaches the period, then restarts from zero, repeating only when looping.
 * A one-shot timer reports Enabled false after it has fired.
 */
using UnityEngine;

public class FrameTick
{
	public delegate void FrameTickCallBack ();

	private FrameTickCallBack _frameTickCallBack;
	private bool _isLoop;
	private float _times;
    public  float m_fTimes;
	private float _startTime;
	private bool _isStarted;
	private bool _enabled;

	public FrameTick (float times , FrameTickCallBack callBack , bool isLoop = false , bool isStart = true)
	{
		_times = times;
        m_fTimes = _times;
		_frameTickCallBack = callBack;
		_isLoop = isLoop;
		_isStarted = false;
		if (isStart)
		{
			Start();
		}
	}

	public void Start ()
	{
		_isStarted = true;
		_startTime = 0.0f;
		_enabled = true;
	}

	public void Reset()
	{
		_startTime = 0.0f;
	}

    public void SetTime(float time)
    {
        _times = time;
    }

	public void Update ()
	{
		if(!_isStarted)
		{
			return;
		}
		_startTime += Time.deltaTime;
		if(_startTime >= _times)
		{
			if(_frameTickCallBack != null)
			{
				_frameTickCallBack();
			}

			if(!this._isLoop)
			{
				_enabled = false;
				_isStarted = false;
			}
			// Resetting to zero drops any overshoot: with a 1-second period and an elapsed sum of
			// 1.3, the extra 0.3 is lost.
			Reset();
		}
	}

	public bool Enabled
	{
		get
		{
			return _enabled;
		}
	}

	public void Dispose ()
	{
		_enabled = false;
		_frameTickCallBack = null;
		Reset ();
	}
}
