using UnityEngine;

public class cameraYingzi : MonoBehaviour
{
	public Shader shader;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
		/// <summary>
		/// Clears to a solid colour and draws with the replacement shader for this camera's frame
		/// only.
		/// </summary>
		void OnPreRender()
		{
			Camera.current.clearFlags = CameraClearFlags.Color;
			Camera.current.SetReplacementShader(shader,"");
		}
		
		/// <summary>
		/// Resets the clear flags after rendering so that the next camera in the stack keeps what
		/// was drawn.
		/// </summary>
		void OnPostRender()
		{
			Camera.current.clearFlags = CameraClearFlags.Nothing;
		}
}
