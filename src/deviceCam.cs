/*
 * Start opens the first webcam at two thirds of the screen resolution and 15 frames per second,
 * then shows it through camMat. Enabling and disabling the component resumes and stops the feed.
 * The deviceCam coroutine asks for webcam permission first and opens a default-sized texture.
 */
using System.Collections;
using UnityEngine;

public class deviceCam : MonoBehaviour
{
	public WebCamTexture cameraTexture;

	public bool isPlay;

	public Material camMat;

	public string cameraName = string.Empty;

	private void Start()
	{
		// At least one device must exist, or this index fails.
		WebCamDevice webCamDevice = WebCamTexture.devices[0];
		// A 1920 by 1080 screen requests 1280 by 720.
		this.cameraTexture = new WebCamTexture(webCamDevice.name, Screen.width * 2 / 3, Screen.height * 2 / 3, 15);
		this.camMat.mainTexture = this.cameraTexture;
		this.cameraTexture.Play();
	}

	private IEnumerator deviCam()
	{
		UnityEngine.Debug.Log("isPlay............................................");
		this.isPlay = true;
		yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
		if (Application.HasUserAuthorization(UserAuthorization.WebCam))
		{
			WebCamDevice[] devices = WebCamTexture.devices;
			this.cameraName = devices[0].name;
			this.cameraTexture = new WebCamTexture();
			if (this.camMat != null)
			{
				this.camMat.mainTexture = this.cameraTexture;
			}
			this.cameraTexture.Play();
		}
		yield break;
	}

	private void OnEnable()
	{
		// OnEnable runs before Start, so on first enable cameraTexture is still null and Start
		// begins playback instead.
		this.OPenArCam();
	}

	private void OnDisable()
	{
		this.CloseArCam();
	}

	public void OPenArCam()
	{
		if (this.cameraTexture != null)
		{
			this.camMat.mainTexture = this.cameraTexture;
			this.cameraTexture.Play();
		}
	}

	public void CloseArCam()
	{
		if (this.cameraTexture != null)
		{
			this.cameraTexture.Stop();
		}
	}
}
