/*
 * Runs one diagnosis session. Categories are visited in a random order, and each loaded category
 * supplies questionSize questions through next(). Answers and personal input are forwarded to a
 * ShindanResult, which getResult commits lazily.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 診断リソースを管理するクラスです。
/// </summary>
public class ShindanManager
{
	ShindanResourceLoader loader;
	
	ShindanResult result;
	
	private string[] categoryOrder;
		
	private int questionSize;
	
	private int stepNumber;
	
	private int categoryIndex;
	
	private Question[] questions;
	
	public ShindanManager (TextFile dir, int questionSize)
	{
		this.loader = new ShindanResourceLoader (dir, questionSize);
		this.result = new ShindanResult (questionSize);
		this.categoryOrder =
			RandomUtil.randomize (ShindanTable.CATEGORY.Keys, ShindanTable.CATEGORY.Count);
		this.questionSize = questionSize;
	}
	
	
	public List<List<string>> getPersonalQuestions ()
	{
		return loader.loadPersonalQuestions ();
	}
	
	public Dictionary<string,List<string>> getPersonalQuestionsByLabel ()
	{
		return loader.loadPersonalQuestionsByLabel ();
	}
	
	public int getMaxStep ()
	{
		// One category is subtracted because SL has zero questions and is skipped by next(). With
		// questionSize 4 this gives 4 × 4 = 16 steps.
		return questionSize * (ShindanTable.CATEGORY.Count - 1);
	}
	
	public int getStep ()
	{
		return stepNumber;
	}
	
	public Question next ()
	{
		// At step 0, questionSize, 2 × questionSize and so on, the next category with questions is
		// loaded. Once all categories are used up, null is returned.
		if (stepNumber % questionSize == 0) {
			questions = null;
			while (categoryIndex < categoryOrder.Length) {
				this.questions = loader.loadQuestions (categoryOrder [categoryIndex++]);
				if (this.questions != null) {
					break;
				}
			}
		}
		return questions == null ? null : questions [stepNumber++ % questionSize];
	}
	
	public ShindanResult getResult ()
	{
		if (!result.committed) {
			result.commit (loader);
		}
		return result;
	}
	
	public void updateQuestion (Question q)
	{
		result.updateQuestion (q);
	}
	
	public void updateInput (ShindanPersonalInput i)
	{
		result.updateInput (i);		
	}
}
