using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PieceRow{
	public List<SlidePiece> pieces = new List<SlidePiece>();
}

public class BoardSlideFit : MonoBehaviour {

	// Número total de linhas e colunas das peças do puzzle
	public int numberOfRows;
	public int numberOfCols;

	// Posição inicial das peças
	public Vector2 initialPosition;

	// Distância de cada peça, essa distancia depende do tamanho das peças para que não fique uma por cima da outra
	public Vector2 offset;

	// seleciona a peça inicial do jogo que será a vazia!
	public SlidePiece slotPiece;

	// Gerência a lista de colunas das peças do puzzle
	List<PieceRow> rows = new List<PieceRow>();

	// Posiciona todas peças do jogo
	List<Vector2> positions = new List<Vector2>();
	
	/// <summary>
	/// Grid cells are numbered row-major; cell n maps to positions[n] as (row, col).
	/// </summary>
	void Start () {

		// Gerência numeros que podem ser alocados e são sorteados nas posições das peças
		List<int> numbersAvaiable = new List<int>();
		// With 3 rows and 4 columns, num runs 0 to 11 and cell 6 is row 1, column 2.
		int num = 0;

		for(int i=0;i<numberOfRows;i++){
			PieceRow p = new PieceRow();

			// Adiciona em um lista de peças todos itens que podem ser alocados
			rows.Add(p);

			for(int j=0;j<numberOfCols;j++){

				// Adiciona uma ou mais colunas caso houver necessidade
				rows[i].pieces.Add(null);

				positions.Add(new Vector2(i,j));
				numbersAvaiable.Add(num);

				num++;
			}
		}

		int rowCount = 0;
		int colCount = 0;

		// Seleciona todas as peças existentes de forma aleatória
		foreach(Transform t in transform){

			// Obtém a peça selecionada
			SlidePiece p = t.GetComponent<SlidePiece>();

			// Retorna um id aleatório de uma posição livre para a peça selecionada
			int numberIndex = Random.Range(0,numbersAvaiable.Count);

			// Obtém a posição aleatória atribuída anteriormente
			int index = numbersAvaiable[numberIndex];
			numbersAvaiable.RemoveAt(numberIndex);

			// Obtém a posição X e Y da posição livre a ser atribuída
			Vector2 pos = positions[index];
			int x = (int)pos.x;
			int y = (int)pos.y;
			
			// Define uma peça em um determinado setor de posição x,y
			InitiatePieceInArray(p,x,y);

			// Organiza as colunas de distribuição das peças
			colCount++;
			// Placement stops after numberOfRows times numberOfCols pieces; extra children keep
			// their scene position.
			if(colCount>=numberOfCols){
				colCount = 0;
				rowCount ++;
			}

			if(rowCount>=numberOfRows){break;}
		}

		// Obtém randomicamente uma posição disponível que será destinada a peça invisivel
		int rRow = Random.Range(0, numberOfRows);
		int rCol = Random.Range(0, numberOfCols);


		// Posiciona a peça invisivel na posição randomizada
		slotPiece = rows[rRow].pieces[rCol];
		// The empty piece is hidden and retagged, so clicks tagged Piece never hit it.
		slotPiece.transform.tag = "EmptySlot";
		slotPiece.transform.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	void Update () {
		if(!Input.GetMouseButtonDown(0)){
			return;
		}

		// Calcula o vetor do raio a partir do ponto onde o jogador clicou com o mouse sobre a peça
		RaycastHit2D[] raycast =  Physics2D.RaycastAll( (Vector2)Camera.main.ScreenPointToRay(Input.mousePosition).origin, Vector2.zero, 10);
		
		// Retorna se o numero de Rays ou feixes de luz que atingiram objetos existentes a frente
		if(raycast.Length<=0) return;

		foreach(RaycastHit2D col in raycast){

			// Verifica se algum dos objetos atingidos pelo raio do ponto de toque é uma peça do puzzle
			if(col.collider.tag == "Piece"){

				// Coleta a informação da peça atingida
				SlidePiece p = col.collider.GetComponent<SlidePiece>();

				// Verifica a posição da peça relativa a peça invisivel
				PieceSlidePosition slidePosition = CheckPieceAroundEmptySlot(p.row, p.col);

				// Verifica se a peça está em uma posição válida
				if(slidePosition != PieceSlidePosition.None){
					// Efetua a transferência da peça atingida, posicionando a peça no local destino
					TransferPieces(slidePosition);
				}

				break;
			}
		}
	}

	// Posiciona a peça em uma nova posição da matrix e atualiza a posição dela na cena
	void InitiatePieceInArray(SlidePiece piece, int row, int col){
		rows[row].pieces[col] = piece;

		piece.row = row;
		piece.col = col;

		UpdatePosition(piece);
	}

	// Obtém a posição relativa na cena a partir do centro da tela de jogo
	void UpdatePosition(SlidePiece piece){
		Vector2 pos = initialPosition;
		// Columns move along X and rows along Y from initialPosition, one offset step each.
		pos.x += offset.x * piece.col;
		pos.y += offset.y * piece.row;

		piece.transform.localPosition = pos;
	}

	// Checa se a peça está próxima da peça invisível
	PieceSlidePosition CheckPieceAroundEmptySlot(int row, int col){

		// Grade de visualização da área de posição a partir da peça atual
		int minColSlot = slotPiece.col - 1;
		int maxColSlot = slotPiece.col + 1;
		int minRowSlot = slotPiece.row - 1;
		int maxRowSlot = slotPiece.row + 1;

		// Retorna a posição existente da peça em relação a invisibilidade
		if(minColSlot >= 0 && minColSlot == col && slotPiece.row == row){
			return PieceSlidePosition.Left;
		}
		if(maxColSlot < numberOfCols && maxColSlot == col && slotPiece.row == row){
			return PieceSlidePosition.Right;
		}
		if(minRowSlot >=0 && slotPiece.col == col && minRowSlot == row){
			return PieceSlidePosition.Top;
		}
		if(maxRowSlot < numberOfRows && slotPiece.col == col && maxRowSlot == row){
			return PieceSlidePosition.Bottom;
		}

		// Retorna caso a peça não esteja ao lado da peça invisivel
		return PieceSlidePosition.None;
	}
	
	// Mapeia a posição da peça atual em relação a peça invisivel, caso o clique seja feito nas posições corretas, corrige os dados de posição da peças de acordo com a posição corrigida
	void TransferPieces(PieceSlidePosition slidePos){
		// Captura de distância atual
		int newR = slotPiece.row;
		int newC = slotPiece.col;

		// Adiciona uma unidade de distancia de acordo com a posição relativa da peça atualmente selecionada
		switch (slidePos)
		{
		// newR and newC point to the clicked piece, which sits one step from the gap in the given
		// direction.
		case PieceSlidePosition.Left:
			newC = newC-1;
			break;
		case PieceSlidePosition.Right:
			newC = newC+1;
			break;
		case PieceSlidePosition.Top:
			newR = newR-1;
			break;
		case PieceSlidePosition.Bottom:
			newR = newR+1;
			break;
		}

		// Define a posição da peça vazia
		SlidePiece hit = rows[newR].pieces[newC];

		// Transfere variaveis de posições
		rows[slotPiece.row].pieces[slotPiece.col] = hit;
		rows[newR].pieces[newC] = slotPiece;
		
		hit.row = slotPiece.row;
		hit.col = slotPiece.col;
		
		slotPiece.row = newR;
		slotPiece.col = newC;
		
		// Atualiza as duas posições de acordo com suas variaveis
		UpdatePosition(slotPiece);
		UpdatePosition(hit);
	}
}
