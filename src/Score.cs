using UnityEngine;
using EVVONEX;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Running total for one session, capped at _scoreMax; _min and _max are not applied to stored
/// values.
/// </summary>
public class Score
{
	int _score = 0;
	int _min = 0;
	int _max = 1000;
	int _scoreMax = 999999;
	
	public Score() {}
	
	//---_score 증가
	public void Add(int score) {
		Assert(score);
		// The return value of Assert is ignored, so every amount is added, including negative
		// ones.
		_score += score;
		Clamp();
	}
		
	public void Clear(){
		_score = 0;
	}
	
	private void Clamp() {
		// Only the upper bound is enforced; a negative total stays negative.
		_score = Mathf.Min(_score, _scoreMax);
	}
	
	private bool Assert(int score) {
		if (_max <= score && score <= _max) return true;	// 10의 배수 설정이 목적이 아니므로 점수 범위에 제한이 없도록

		return false;
	}


}
