// Mixes the frame's channels for ColorBlindFilter: each output channel is the dot product of the
// source colour with _R, _G or _B. Pass 0 shows the mix, pass 1 its difference from the frame.
Shader "Hidden/ChannelMixer" {
	Properties {
		_MainTex ("Frame", 2D) = "white" {}
		_R ("Red Mix", Color) = (1, 0, 0, 1)
		_G ("Green Mix", Color) = (0, 1, 0, 1)
		_B ("Blue Mix", Color) = (0, 0, 1, 1)
	}

	CGINCLUDE
	#include "UnityCG.cginc"

	sampler2D _MainTex;
	fixed4 _R, _G, _B;

	fixed3 Mix(fixed3 c) {
		return fixed3(dot(c, _R.rgb), dot(c, _G.rgb), dot(c, _B.rgb));
	}

	fixed4 FragMix(v2f_img i) : SV_Target {
		fixed4 c = tex2D(_MainTex, i.uv);
		return fixed4(Mix(c.rgb), c.a);
	}

	fixed4 FragDifference(v2f_img i) : SV_Target {
		fixed4 c = tex2D(_MainTex, i.uv);
		return fixed4(abs(Mix(c.rgb) - c.rgb), c.a);
	}
	ENDCG

	SubShader {
		ZTest Always Cull Off ZWrite Off

		Pass {
			CGPROGRAM
			#pragma vertex vert_img
			#pragma fragment FragMix
			ENDCG
		}

		Pass {
			CGPROGRAM
			#pragma vertex vert_img
			#pragma fragment FragDifference
			ENDCG
		}
	}

	FallBack Off
}
