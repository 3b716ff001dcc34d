/*
 * Plays a sprite-sheet animation by stepping a material through a grid of frames. On enable it
 * reads the grid size and speed from the material and resets to the first cell. Each Update then
 * moves one cell per interval, left to right and then row by row, wrapping back to the start, and
 * writes the cell position to the material as fractions of the grid.
 */
using UnityEngine;

public class AnimSeqFx : MonoBehaviour {
    // std speed

    private const float _fStdSpeedValue = 0.1f;
    public float m_fCurrTime;
    public Material m_mat;
    private float _currX;
    private float _currY;

    private float _sizeX;
    private float _sizeY;
    private float _fSpeed;
    private int _nStepNumY;
    private int _nStepNumX;
    private float _fIntervalTime;
    private float _fCurrIntervalTime;


    void Awake()
    {
        // Reading material gives this renderer its own material instance, so frame changes leave
        // other objects that use the shared material untouched.
        m_mat = transform.GetComponent<MeshRenderer>().material;
    }

	void OnEnable ()
	{
	    this.resetToFirstFrame();
	}
    
	void OnDisable ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
    {
        m_fCurrTime += Time.deltaTime;
        if (m_mat != null)
        {
            _fCurrIntervalTime += Time.deltaTime;
            // Time left over past the interval is thrown away, so at most one frame advances per
            // Update.
            if (_fCurrIntervalTime > _fIntervalTime)
            {
                _nStepNumX++;
                if (_nStepNumX >= _sizeX)
                {
                    _nStepNumY++;
                    if (_nStepNumY >= _sizeY)
                    {
                        _nStepNumY = 0;
                    }
                    _nStepNumX = 0;
                }
                _fCurrIntervalTime = 0;
            }
            
            // Example: with _SizeX 4 and column 2, _CurrX becomes 0.5.
            _currX = _nStepNumX*1.0f/_sizeX;
            _currY = _nStepNumY*1.0f/_sizeY;
            m_mat.SetFloat("_CurrX", _currX);
            m_mat.SetFloat("_CurrY", _currY);
        }
    }

    private void resetToFirstFrame()
    {
        m_fCurrTime = 0;
        _currX = 0;
        _currY = 0;
        _sizeX = m_mat.GetFloat("_SizeX");
        _sizeY = m_mat.GetFloat("_SizeY");
        _fSpeed = m_mat.GetFloat("_Speed");
        // _Speed is frames per second; for example, 10 gives a 0.1 second interval.
        _fIntervalTime = 1f/_fSpeed;
        m_mat.SetFloat("_CurrX", _currX);
        m_mat.SetFloat("_CurrY", _currY);
        _fCurrIntervalTime = 0;
        _nStepNumX = 0;
        _nStepNumY = 0;
    }
}
