using UnityEngine;

public class UVEffectSequenceFrames : MonoBehaviour
{
	public int row; // Number of rows in the grid
	public int col; // Number of columns in the grid
	public int numFrames; // Total number of frames you wish to use
	public int FPS = 30; // Playback speed in frames per second
	private int _frameStep = 1;
	public bool reverse; // reverse playback
	public bool loop; // loop playback

	private Material _material; // The material containing the texture you wish to animate
	private int _currFrame; // The index of the current frame
	private Vector2 _uvPace;
	private float _frameTime;
	private float _currFrameTime;
	
	/// <summary>
	/// Activating the object or enabling the component runs OnEnable, which resets playback. When
	/// both are already on, OnEnable is called directly for the same reset.
	/// </summary>
	public void Restart()
	{
		if (!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}
		else if (!this.enabled) 
		{
			this.enabled = true;
		}
		else 
		{
			OnEnable();
		}
	}

	void Start() {	
		// This effect will not work if the mesh renderer does not have a material
		Renderer ren = GetComponentInChildren<Renderer>();
		if(null == ren)
		{
			enabled = false;
			return;
		}
		// Renderer.material gives this renderer its own material instance, so offset changes do
		// not reach other renderers.
		this._material = ren.material;
		if(null == _material) {
			enabled=false;
		}

		CalculateParams();
	}
	
	void OnEnable() {
		this._currFrame = 0;
		this._frameStep = 1;
		this._currFrameTime = 0;
	}
	
	void Update() {
		// Recomputed every frame so changes to FPS, row or col apply at once. A zero FPS, row or
		// col would give infinite steps.
		CalculateParams();
		CalculateCurrFrame();
		CalculateOffset();
	}
	
	private void CalculateParams() {
		_frameTime = 1.0f/FPS;
		_uvPace.x = 1.0f / col;
		_uvPace.y = 1.0f / row;
	}

	private void CalculateCurrFrame()
	{
		_currFrameTime += Time.deltaTime;
		if (_currFrameTime >= _frameTime) 
		{
			_currFrameTime -= _frameTime;
			_currFrame += _frameStep;
			if (_currFrame >= numFrames) 
			{
				if (loop) 
				{
					if (reverse) 
					{
						_frameStep = -1;
						// Ping-pong: after the last frame it runs backwards from numFrames - 2, so
						// the last frame is not shown twice. At the start it turns forward again
						// from frame 1.
						_currFrame = numFrames - 2;
					}
					else 
					{
						_frameStep = 1;
						_currFrame = 0;
					}
				}
				else 
				{
					// A non-looping effect deactivates its whole object at the end; Restart
					// reactivates it.
					this.gameObject.SetActive(false);
				}
			}
			else if (_currFrame < 0) 
			{
				if (loop) 
				{
					_frameStep = 1;
					_currFrame = 1;
				}
				else 
				{
					this.gameObject.SetActive(false);
				}
			}
		}
	}

	private void CalculateOffset()
	{
		int col = _currFrame % this.col;
		int row = _currFrame / this.col;

		float u = col * _uvPace.x;
		// Rows count down from the top of the texture. With row = 4 the pace is 0.25, so row 0
		// gives v 0.75 and row 3 gives v 0.
		float v = 1.0f - _uvPace.y - row * _uvPace.y;
		
		// Update Material
		Vector2 offset = new Vector2(u, v);
		this._material.mainTextureScale = _uvPace;
		this._material.mainTextureOffset = offset;
	}
}
