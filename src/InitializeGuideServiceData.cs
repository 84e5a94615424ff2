/*
 * Builds per-guide step lists from the GuideBaseData text that the download server loads,
 * splitting each line on tabs and spaces. Each data row adds two steps to the list for its guide
 * index: a DoNotPremisson slice placeholder, then either a slice step or a conversation click
 * step. guideDatas holds the lists in order of first appearance, and dicGuideDatas maps each index
 * to the same list object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitializeGuideServiceData
{
	const string LeftSlice = "LeftSlice";
	const string RightSlice = "RightSlice";
	const string UpSlice = "UpSlice";
	const string DownSlice = "DownSlice";
	const string PlainDesc = "PlainDesc";
	const string DoNotPremisson = "DoNotPremisson";
	const string CONVERSATION_CLICK = "CONVERSATION_CLICK";

	/// <summary>
	/// Outer order follows the first row seen for each index, not the index value; for example,
	/// indices 3, 1, 3 give lists for 3 then 1.
	/// </summary>
	public IList<IList<NewbieGuideStepData>> guideDatas = new List<IList<NewbieGuideStepData>>();

	Dictionary<int, IList<NewbieGuideStepData>> dicGuideDatas = new Dictionary<int, IList<NewbieGuideStepData>>();
	

	public InitializeGuideServiceData()
	{
        string[] guideDataString = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("GuideBaseData", true).Split('\n');
		string[] columns = null;
		int guideIndex = 0;
		// Starting at 1 skips the first line as a header.
		for (int i = 1; i < guideDataString.Length; ++i)
		{
			columns = guideDataString[i].Split(new char[]{'\t', ' '});
			columns = DeleteStringBlank.DeleteBlank(columns);
			// Rows whose first column is not an integer are logged and skipped.
			if (!int.TryParse(columns[0], out guideIndex))
			{
				Debug.LogErrorFormat("===[{0}], == [{1}]",columns[0], guideDataString[i] );
				continue;
			}
			
			IList<NewbieGuideStepData> tmpIList;
			// Rows sharing an index append to one list, so a guide's steps come out in file order.
			if (!dicGuideDatas.TryGetValue(guideIndex, out tmpIList))
			{
				tmpIList = new List<NewbieGuideStepData>();
				dicGuideDatas.Add(guideIndex, tmpIList);
				guideDatas.Add(tmpIList);
			}

			initOneRowByColumns(tmpIList, columns);
		}
	}

	void initOneRowByColumns(IList<NewbieGuideStepData> guideStepData, string[] columns)
	{
		// Every row begins with this placeholder at position 99999 on each axis, so each row
		// yields exactly two steps.
		NewbieGuideStepData doNoPremAndThisStep = new NewbieGuideStepData();
		doNoPremAndThisStep.guideIconPositon = new Vector3(99999, 99999, 99999);
		doNoPremAndThisStep.inputType = InputType.SLICE;
		doNoPremAndThisStep.inputName = DoNotPremisson;
		guideStepData.Add(doNoPremAndThisStep);

		NewbieGuideStepData nStepData = new NewbieGuideStepData();
		// int.Parse throws on a non-numeric column 1, unlike the TryParse used for column 0.
		int conversationIndex = int.Parse(columns[1]);

        string conversationText = columns[2];
        string conversationTextImageName = columns[3];

		// A conversation index of 0 marks a slice row, and column 2 holds the slice code. For
		// example, code 3 gives UpSlice with guideIconIndex 3; codes outside 1 to 5 leave
		// inputName unset but still store the code.
		if (conversationIndex == 0)
		{
			nStepData.guideIconPositon = Vector3.zero;
			nStepData.inputType = InputType.SLICE;

			int tmpIndex = int.Parse(conversationText);
			switch (tmpIndex)
			{
			case 1: nStepData.inputName = LeftSlice; break;
			case 2: nStepData.inputName = RightSlice; break;
			case 3: nStepData.inputName = UpSlice; break;
			case 4: nStepData.inputName = DownSlice; break;
			case 5: nStepData.inputName = PlainDesc; break;
			default: 
				break;
			}

			nStepData.guideIconIndex = tmpIndex;

            // The literal noString in column 3 means no description is stored.
            if (conversationTextImageName != "noString")
            {
           	    string realImageString = conversationTextImageName;
           	    nStepData._guideDesc = realImageString;
            }
		}
		else
		{
			// Any non-zero conversation index makes a one-line conversation; the index itself is
			// not stored, and coachConversationIndex gets a single zero entry.
			nStepData = new NewbieGuideStepData();
			nStepData.HasConversation = true;
			nStepData.inputType = InputType.CLICK;
			nStepData.inputName = CONVERSATION_CLICK;
			nStepData.coachConversationIndex = new int[1];
			string realText = conversationText;
			nStepData.conversation = new string[] {realText};
            nStepData.conversationIconName = new string[] { conversationTextImageName };
			// Column 4 is read only on conversation rows, with underscores turned into spaces; for
			// example, Tap_here becomes Tap here.
			string realImageString = columns[4].Replace("_", " ");
			nStepData._guideDesc = realImageString;
		}

		guideStepData.Add(nStepData);
	}
}
