/*
 * Draws a translucent grid panel and a red line graph of values over the camera's image each
 * frame, using immediate-mode GL calls. Start builds the shared line material, which OnPostRender
 * needs before it sets the pass, loads a 0–1 orthographic view and draws the background, then the
 * graph.
 */
using UnityEngine;
using System.Collections.Generic;

public class GLTest : MonoBehaviour
{
	public static Material lineMaterial;
	public List<float> values;
	/// <summary>
	/// Y of the previous point. It is kept between frames, so each frame's first segment starts at
	/// the last value drawn in the frame before.
	/// </summary>
	public float early_Y;


	// Use this for initialization
	void Start ()
	{
		CreateLineMaterial();
	}
	
	void OnPostRender()
	{
		GL.PushMatrix();
		lineMaterial.SetPass(0);
		GL.LoadOrtho();
		
		DrawBackGround();
		DrawGraph();
		GL.PopMatrix();
	}

	public void DrawGraph()
	{
		float pos = 0f;
		int valueCount = values.Count;
		if (valueCount > 0)
		{
			// The values share the full width evenly, so with 4 values each segment spans 0.25.
			// NaN values are skipped and do not advance pos.
			float step_X = (1/(float)valueCount);
			foreach (float val in values)
			{
				if (!float.IsNaN(val))
				{
					GL.Begin (GL.LINES);
					GL.Color(Color.red);
					GL.Vertex3(pos, early_Y, 0); 
					GL.Vertex3(pos+step_X, val, 0);
					GL.End();

					pos += step_X;
					early_Y = val;
				}
			}
		}
	}

	private void DrawBackGround()
	{
		//배경 사각형
		GL.Begin (GL.QUADS);
		// The panel covers the bottom fifth of the view and fades from alpha 0.2 at the bottom to
		// 0.1 at the top.
		GL.Color (new Color (0f, 0f, 0f, 0.2f));
		GL.Vertex3(0f, 0f, 0f);
		GL.Vertex3(1f, 0f, 0f);
		GL.Color (new Color (0f, 0f, 0f, 0.1f));
		GL.Vertex3(1f, 0.2f, 0f);
		GL.Vertex3(0f, 0.2f, 0f);
		GL.End ();
		
		//세로줄 기초줄
		for (float quarterX = 0f; quarterX < 1f; quarterX+= 0.25f)
		{
			//쿼터마디
			GL.Begin(GL.LINES);
			// Brighter lines at x 0, 0.25, 0.5 and 0.75, each followed by three fainter lines at
			// 1/16 steps.
			GL.Color(new Color(1f, 1f, 1f, 0.2f));
			GL.Vertex3(quarterX, 0, 0);
			GL.Vertex3(quarterX, 0.2f, 0);
			GL.End();

			//소마디  16
			for (float sixteenthX = quarterX+0.0625f; sixteenthX < quarterX+0.25f; sixteenthX+=0.0625f)
			{
				GL.Begin(GL.LINES);
				GL.Color(new Color(1f, 1f, 1f, 0.1f));
				GL.Vertex3(sixteenthX, 0, 0);
				GL.Vertex3(sixteenthX, 0.2f, 0);
				GL.End();
			}
		}
		//가로줄

		for (float lineY = 0f; lineY < 0.2f; lineY+=0.1f)
		{
			GL.Begin(GL.LINES);
			GL.Color(new Color(1f, 1f, 1f, 0.2f));
			GL.Vertex3(0, lineY, 0);
			GL.Vertex3(1, lineY, 0);
			GL.End();
			
			GL.Begin(GL.LINES);
			GL.Color(new Color(1f, 1f, 1f, 0.1f));
			GL.Vertex3(0, lineY+0.05f, 0);
			GL.Vertex3(1, lineY+0.05f, 0);
			GL.End();
		}
		

	}

	
	static void CreateLineMaterial() {
		if (!lineMaterial) {
			lineMaterial = new Material( "Shader \"Lines/Colored Blended\" {" +
			                            "SubShader { Pass { " +
			                            "    Blend SrcAlpha OneMinusSrcAlpha " +
			                            "    ZWrite Off Cull Off Fog { Mode Off }  " +
			                            "    BindChannels {" +
			                            "      Bind \"vertex\", vertex Bind \"color\", color }" +

			                            "} } }" 
			                            );
			
			// HideAndDontSave keeps the material and its shader out of the hierarchy and out of
			// scene saving. Because lineMaterial is static, one material serves every instance.
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
}
