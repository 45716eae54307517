/*
 * Marks and animates moves on the board held by PieceManualManager. MoveChess finds the piece on
 * the start square, places its side's start and end markers, moves it and removes any piece it
 * captures. UndoMoveChess moves a piece back and can restore a captured one through UndoPiece.
 * With moveAction true, a DOTween sequence scales the sprite up, slides it for 0.3 s, scales it
 * back and then calls actionFinish; with false, the sprite jumps and actionFinish runs at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace UI
{
	public class PieceManualSelectManager : MonoBehaviour
	{
		/// <summary>
		/// Start and end markers: the b pair is used for pieces with id 14 or below, the r pair for
		/// all others, as the isRed tests below choose.
		/// </summary>
		public RectTransform bStart;  // 红
		public RectTransform bEnd;    // 红	
		public RectTransform rStart;  // 黑
		public RectTransform rEnd;    // 黑
		public static PieceManualSelectManager instance;
	
		/// <summary>
		/// Piece moved by the latest MoveChess; its sqIndex is updated there.
		/// </summary>
		Piece selectPiece;
		// Use this for initialization
		void Awake ()
		{
			instance = this;
		}

		public void MoveChess(int startSq,int endSq,Action actionFinish,bool moveAction)
		{
			// Hides all four markers first, so only this move's pair is shown.
			ClearAllSelect();
			Piece piece = PieceManualManager.instance.pieceList.Find(delegate(Piece item) {
				return item.sqIndex == startSq;
			});
			// With no piece on startSq, an error is logged, the markers stay cleared and
			// actionFinish is never called.
			if(piece == null)
			{
				Debug.LogError(" piece is null");
				return;
			}

			selectPiece = piece;
			bool isRed = selectPiece.PieceId <= 14;
			if(isRed)
			{
				SetPosition(bStart,PieceManualManager.instance.GetXYPosition(CChess.FILE_X(startSq), CChess.RANK_Y(startSq))); 
				bStart.gameObject.SetActive(true);
			}
			else
			{
				SetPosition(rStart,PieceManualManager.instance.GetXYPosition(CChess.FILE_X(startSq), CChess.RANK_Y(startSq)));      
				rStart.gameObject.SetActive(true);
			}

		
			// Looked up before selectPiece.sqIndex changes, so the moving piece itself cannot
			// match endSq.
			Piece dstPiece = PieceManualManager.instance.pieceList.Find (delegate (Piece item) {
				return item.sqIndex == endSq;
			});
			Vector2 pos = PieceManualManager.instance.GetXYPosition(CChess.FILE_X(endSq),CChess.RANK_Y(endSq));
			if(isRed)
			{
				SetPosition(bEnd,pos);
				bEnd.gameObject.SetActive(true);
				EffectManager.instance.PlayEffect(EffectType.Effect_RedPoint,pos);
			}
			else
			{
				SetPosition(rEnd,pos);  
				rEnd.gameObject.SetActive(true);
				EffectManager.instance.PlayEffect(EffectType.Effect_BlackPoint,pos);
			}

			if(dstPiece != null)
			{
				if(moveAction)
				{
					Sequence sequence = DOTween.Sequence();
					sequence.Append(selectPiece.PieceSprite.rectTransform.DOScale(1.1f,0.1f));
					sequence.Append(selectPiece.PieceSprite.rectTransform.DOAnchorPos(dstPiece.ChessPosition,0.3f).SetEase(Ease.Linear));
					sequence.Append(selectPiece.PieceSprite.rectTransform.DOScale(1f,0.1f));
					// The captured piece is removed only after actionFinish, once the slide has
					// ended.
					sequence.AppendCallback (() => {
						if(actionFinish != null)
							actionFinish.Invoke();

						PieceManualManager.instance.RemovePiece(dstPiece);
					});
				}
				else
				{
					selectPiece.PieceSprite.rectTransform.anchoredPosition = dstPiece.ChessPosition;
					if(actionFinish != null)
						actionFinish.Invoke();
                    PieceManualManager.instance.RemovePiece(dstPiece);
				}

				// Set at once rather than in the callback, so lookups made during the tween
				// already see the piece on endSq.
				selectPiece.sqIndex = endSq;
			}
			else
			{
		       if(moveAction)
				{
					Sequence sequence = DOTween.Sequence();
					sequence.Append(selectPiece.rt.DOScale(1.1f,0.1f));
					sequence.Append(selectPiece.rt.DOAnchorPos(pos,0.3f).SetEase(Ease.Linear));
					sequence.Append(selectPiece.rt.DOScale(1f,0.1f));
					sequence.AppendCallback (() => {
						if(actionFinish != null)
							actionFinish.Invoke();
					});
				}
				else
				{
					selectPiece.rt.anchoredPosition = pos;
					if(actionFinish != null)
						actionFinish.Invoke();
				}

				selectPiece.sqIndex = endSq;
			}
			     
		}
			
		/// <summary>
		/// dest is where the piece stands now and sour is where it goes back to; a pc above 0 asks
		/// UndoPiece to restore a captured piece on dest.
		/// </summary>
		public void UndoMoveChess(int sour, int dest, int pc,Action actionFinish,bool moveAction) 
		{
			Piece piece = PieceManualManager.instance.pieceList.Find (delegate (Piece item) {
				return item.sqIndex == dest;
			});
			// With nothing on dest, the method returns without touching the markers or calling
			// actionFinish.
			if(piece == null)
				return;

			Vector2 sourPos = PieceManualManager.instance.GetXYPosition(CChess.FILE_X(sour),CChess.RANK_Y(sour));


			bool isRed = piece.PieceId <= 14;

			if(isRed)
			{
				SetPosition(bStart,sourPos);  
				bStart.gameObject.SetActive(true);
			}
			else
			{
				SetPosition(rStart,sourPos);      
				rStart.gameObject.SetActive(true);
			}



			if(piece != null)
			{
				// The square index goes back to sour before any animation runs.
				piece.sqIndex = sour;
				Vector2 dstPos = PieceManualManager.instance.GetXYPosition(CChess.FILE_X(dest),CChess.RANK_Y(dest));

				if(pc > 0)
				{
					// The restored piece is placed directly at dest; if UndoPiece returns null,
					// only a log line is written and the undo still goes on.
					Piece p = PieceManualManager.instance.UndoPiece(dest,pc);
					if(p != null)
					{
						p.PieceSprite.rectTransform.anchoredPosition = dstPos;
					}
					else
					{
						Debug.Log("没有可悔岐的");
					}
				}

			

				if(isRed)
				{
					SetPosition(bEnd,dstPos);
					bEnd.gameObject.SetActive(true);
				}
				else
				{
					SetPosition(rEnd,dstPos);       
					rEnd.gameObject.SetActive(true);
				}
				if(moveAction)
				{
					Sequence sequence = DOTween.Sequence();
					sequence.Append(piece.PieceSprite.rectTransform.DOScale(1.1f,0.1f));
					sequence.Append(piece.PieceSprite.rectTransform.DOAnchorPos(sourPos,0.3f).SetEase(Ease.Linear));
					sequence.Append(piece.PieceSprite.rectTransform.DOScale(1f,0.1f));
					sequence.AppendCallback (() => {
						if(actionFinish != null)
							actionFinish.Invoke();
					});
				}
				else
				{
					piece.PieceSprite.rectTransform.anchoredPosition = sourPos;
					if(actionFinish != null)
						actionFinish.Invoke();

				}
			}
		}
		void SetPosition(RectTransform rt,Vector2 pst)
		{
			rt.anchoredPosition = pst;
		}
		public void ClearAllSelect ()
		{
			bStart.gameObject.SetActive (false);
			bEnd.gameObject.SetActive (false);
			rStart.gameObject.SetActive (false);
			rEnd.gameObject.SetActive (false);
		}
		/// <summary>
		/// Distance divided by 650, with each axis floored first: from (0,0) to (300,400) gives
		/// 500/650 ≈ 0.77.
		/// </summary>
		public float getTimer(Vector2 from,Vector2 to)
	    {
		       int x =  Mathf.FloorToInt(Mathf.Abs(to.x - from.x));
		       int y =  Mathf.FloorToInt(Mathf.Abs(to.y - from.y));
		       float number =  Mathf.Sqrt(x * x + y * y);
		       return number / 650;       
	    }

	}
}
