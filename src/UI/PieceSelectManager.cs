/*
 * Shows selection and move feedback on the board held by PieceManager. SelectPiece records the
 * piece on a square, places its side's start marker and, with ChessTip on, shows destination tips.
 * MoveChess then slides that recorded piece to a square and removes any piece it captures;
 * UndoMoveChess slides a piece back and restores a capture. Each move runs a DOTween sequence and
 * calls actionFinish when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace UI
{
	public class PieceSelectManager : MonoBehaviour
	{
		/// <summary>
		/// The b pair marks pieces with id 14 or below, and the r pair marks all others.
		/// </summary>
		public RectTransform bStart;  // 红
		public RectTransform bEnd;    // 红	
		public RectTransform rStart;  // 黑
		public RectTransform rEnd;    // 黑
		public static PieceSelectManager instance;
	
		Piece selectPiece;
		// Use this for initialization
		void Awake ()
		{
			instance = this;
		}

		/// <summary>
		/// dests is optional; with null, or with ChessTip off, no tips appear. The square must hold
		/// a piece, since PieceId is read right after the lookup.
		/// </summary>
		public void SelectPiece(int sq,List<int> dests = null)
		{
			ClearAllSelect();
			Piece piece = PieceManager.instance.pieceList.Find(delegate(Piece item) {
				return item.sqIndex == sq;
			});
			selectPiece = piece;
			bool isRed = selectPiece.PieceId <= 14;
			if(isRed)
			{
				SetPosition(bStart, PieceManager.instance.GetXYPosition(FILE_X(sq), RANK_Y(sq))); 
				bStart.gameObject.SetActive(true);
			}
			else
			{
				SetPosition(rStart, PieceManager.instance.GetXYPosition(FILE_X(sq), RANK_Y(sq)));      
				rStart.gameObject.SetActive(true);
			}
			if(dests != null && GameClient.Client.ModGame.ChessTip)
			{
				TipListManager.instance.PutTip(dests);
			}
		}
		/// <summary>
		/// SelectPiece must run first, because selectPiece supplies the moving piece and its side.
		/// </summary>
		public void MoveChess(int sq,Action actionFinish)
		{
			TipListManager.instance.ClosePutTip();
			// Looked up before selectPiece.sqIndex changes, so only a piece already on sq can
			// match.
			Piece dstPiece = PieceManager.instance.pieceList.Find (delegate (Piece piece) {
				return piece.sqIndex == sq;
			});
			Vector2 pos = PieceManager.instance.GetXYPosition(FILE_X(sq),RANK_Y(sq));
			bool isRed = selectPiece.PieceId <= 14;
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

				Sequence sequence = DOTween.Sequence();
				sequence.Append(selectPiece.PieceSprite.rectTransform.DOScale(1.1f,0.1f));
				sequence.Append(selectPiece.PieceSprite.rectTransform.DOAnchorPos(dstPiece.ChessPosition,0.3f).SetEase(Ease.Linear));
				sequence.Append(selectPiece.PieceSprite.rectTransform.DOScale(1f,0.1f));
				// actionFinish runs before the captured piece is removed, at the end of the tween.
				sequence.AppendCallback (() => {
					if(actionFinish != null)
						actionFinish.Invoke();

					PieceManager.instance.RemovePiece(dstPiece);
				});
				// Updated at once rather than in the callback, so later lookups see the new square
				// while the sprite still slides.
				selectPiece.sqIndex = sq;
			}
			else
			{
				Sequence sequence = DOTween.Sequence();
				sequence.Append(selectPiece.rt.DOScale(1.1f,0.1f));
				sequence.Append(selectPiece.rt.DOAnchorPos(pos,0.3f).SetEase(Ease.Linear));
				sequence.Append(selectPiece.rt.DOScale(1f,0.1f));
				sequence.AppendCallback (() => {
					if(actionFinish != null)
						actionFinish.Invoke();
				});
				instance.selectPiece.sqIndex = sq;
			}
			     
		}
		/// <summary>
		/// dest is the square the piece stands on now; a pc above 0 has UndoPiece bring a captured
		/// piece back and place it directly at dest.
		/// </summary>
		public void UndoMoveChess(int sour, int dest, int pc,Action actionFinish) 
		{
			TipListManager.instance.ClosePutTip();
			Piece piece = PieceManager.instance.pieceList.Find (delegate (Piece item) {
				return item.sqIndex == dest;
			});
			if(piece == null)
				return;

			Vector2 sourPos = PieceManager.instance.GetXYPosition(FILE_X(sour),RANK_Y(sour));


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
				piece.sqIndex = sour;
				Vector2 dstPos = PieceManager.instance.GetXYPosition(FILE_X(dest),RANK_Y(dest));

				if(pc > 0)
				{
					Piece p = PieceManager.instance.UndoPiece(dest,pc);
					p.PieceSprite.rectTransform.anchoredPosition = dstPos;
				}

				Sequence sequence = DOTween.Sequence();
				sequence.Append(piece.PieceSprite.rectTransform.DOScale(1.1f,0.1f));
				sequence.Append(piece.PieceSprite.rectTransform.DOAnchorPos(sourPos,0.3f).SetEase(Ease.Linear));
				sequence.Append(piece.PieceSprite.rectTransform.DOScale(1f,0.1f));
				sequence.AppendCallback (() => {
					if(actionFinish != null)
						actionFinish.Invoke();
				});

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
			}
		}
		void SetPosition(RectTransform rt,Vector2 pst)
		{
			rt.anchoredPosition = pst;
		}
		/// <summary>
		/// Also closes the destination tips, so a cleared selection leaves no tips behind.
		/// </summary>
		public void ClearAllSelect ()
		{
			bStart.gameObject.SetActive (false);
			bEnd.gameObject.SetActive (false);
			rStart.gameObject.SetActive (false);
			rEnd.gameObject.SetActive (false);
			TipListManager.instance.ClosePutTip();
		}
		/// <summary>
		/// Squares pack rank and file into 4 bits each: for example, sq 55 gives rank 55 &gt;&gt; 4
		/// = 3 and file 55 &amp; 15 = 7.
		/// </summary>
		public int RANK_Y(int sq)
		{
			return sq >> 4;
		}
		public int FILE_X(int sq)
		{
			return sq & 15;
		}	
		/// <summary>
		/// Distance divided by 650 with floored axes: (0,0) to (300,400) gives 500/650 ≈ 0.77.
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
