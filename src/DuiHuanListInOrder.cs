/*
 * Keeps nodes in a singly linked chain sorted by SortIndex, with the tail holding the largest
 * value and each Previous link leading to a smaller one. Add walks down from the tail to find the
 * slot, and a repeated SortIndex throws.
 */
using System;


/// <summary> 使用这个List 请先继承 HuanListInOrderNote</summary>
public class DuiHuanListInOrder<T> where T : DuiHuanListInOrderNote<T>
{
    //  ---------------------- 链表：保证从大到小 排序 ------------------------
    // 放的多 拿的少类型

	/// <summary>点</summary>
	T mTail;

	/// <summary> [内部专用]从队列新增数据 </summary>
	int N;
	public void Add(T data) {
		//   1.当链表为空就直接操作     : 2.当data.SortIndex大于队列最大的点的值时就直接赋值。
		if (N == 0) {
			mTail = data;
			N++;
		}
		else if(mTail.SortIndex< data.SortIndex) {
			data.Previous = mTail;
			mTail = data;
			N++;
		}
		else {
			var testMNode = mTail;		//需要判断是不是存在相同的
			while (true) {
				if(testMNode.SortIndex== data.SortIndex) {
					throw new Exception("传入相同的SortIndex==="+ data.SortIndex);

				}
				if (testMNode.Previous == null) {
					testMNode.Previous = data;
					N++;
					break;
				}else if (testMNode.Previous.SortIndex < data.SortIndex) {
					data.Previous= testMNode.Previous;
					testMNode.Previous = data;
					N++;
					break;
				}
				else  { testMNode = testMNode.Previous; }// 嵌套判断
			}
		}
	}
	public void Clear() {
		mTail =null;
		N = 0;
	}

	/// <summary>点</summary>
	public T Tail() { return mTail; }

	public int Count { get { return N; } }
}
