using UnityEngine;
using UnityEngine.UI;

public class SelectorPathLine : MonoBehaviour {

	public float maximumValue;
	
	/// <summary>
	/// Apaga a linha criada, deixando-a inexistente na galeria de caminhos do jogador
	/// </summary>
	public void Erase(){
		GetComponent<Image>().fillAmount = 0;
	}
	
	/// <summary>
	/// Preenche a linha criada até a cor final da linha, mostrando que a linha foi preenchida
	/// </summary>
	public void Fill(){
		// maximumValue is clamped to the 0 to 1 range of fillAmount.
		GetComponent<Image>().fillAmount = Mathf.Clamp(maximumValue,0,1);
	}

	/// <summary>
	/// Preenche apenas até a porcentagem determinada pelo usuário para que possa aparecer de forma gradativa
	/// </summary>
	/// <returns><c>true</c>, se chegou na porcentagem determinada, <c>false</c> caso contrário.</returns>
	/// <param name="value">valor de preenchimento da linha</param>
	public bool Raise(float value){
		GetComponent<Image>().fillAmount +=value;

		// Overshoot is trimmed to maximumValue, and true signals the line is fully raised.
		if(GetComponent<Image>().fillAmount >= maximumValue){
			GetComponent<Image>().fillAmount = maximumValue;
			return true;
		}
		
		return false;
	}
}
