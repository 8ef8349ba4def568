/*
 * Maps a 0..1 value linearly from the input range Min..Max onto OutMin..OutMax, using the public
 * range fields or ranges passed in. Gamma is fixed at 1, so the power step does not change the
 * value.
 */
using UnityEngine;

public class MetallicMapConverter : MonoBehaviour
{
	public Texture2D texture;
	public Texture2D GradTex;
	public string	assetPath;
	public	float Min;
	public	float Medium = 1.0f;
	public	float Max = 1.0f;
	public	float OutMax = 1.0f;
	public	float OutMin = 0.0f;
	public	string ConversionComplete;
	public	bool	Ready;
	public	bool	HasAlpha;

	float CalculateLevels(float inPixel)
	{
		float makeSure0 = Min * 255;
		float makeSure1 = Max * 255;
		float inGamma = 1.0f;
		float makeSure2 = OutMax * 255; ;

		float makeSure3 = OutMin * 255;


		// Example with Min 0, Max 1, OutMin 0, OutMax 1: an input of 0.5 becomes 127.5 / 255 =
		// 0.5, then 0.5 * 255 + 0 = 127.5, and 127.5 / 255 gives 0.5.
		float _FinalPixel = ((Mathf.Pow((inPixel * 255 - makeSure0) / (makeSure1 - makeSure0), inGamma) * (makeSure2 - makeSure3)) + makeSure3) / 255;
		return _FinalPixel;
	}
	/// <summary>
	/// Applies the same formula, but the ranges come from the arguments instead of the fields.
	/// </summary>
	float CalculateLevels2(float inPixel,float Max2 , float Min2, float OutMax2, float OutMin2 )
	{
		float makeSure0 = Min2 * 255;
		float makeSure1 = Max2 * 255;
		float inGamma = 1.0f;
		float makeSure2 = OutMax2 * 255; ;
		
		float makeSure3 = OutMin2 * 255;
		
		
		float _FinalPixel = ((Mathf.Pow((inPixel * 255 - makeSure0) / (makeSure1 - makeSure0), inGamma) * (makeSure2 - makeSure3)) + makeSure3) / 255;
		return _FinalPixel;
	}
}
