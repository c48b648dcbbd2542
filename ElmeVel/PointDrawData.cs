using System;
using System.Collections;

namespace ElmeVel
{
	/// <summary>
	/// The points of a point draw, kept sorted by sample index, so that the interpolation runs
	/// left to right and a moved point is found again by its sample.
	/// </summary>
	public class PointDrawData
	{
		private ArrayList m_objPoints = new ArrayList();

		public PointDrawData()
		{
		}

		/// <summary>
		/// Number of points.
		/// </summary>
		public int GetItemCount()
		{
			return m_objPoints.Count;
		}

		/// <summary>
		/// Copies the point at p_nIndex (sorted position) into p_objPoint.
		/// </summary>
		/// <returns>false when p_nIndex is out of range.</returns>
		public bool GetPointDrawArrayItem(int p_nIndex, ref PointDraw p_objPoint)
		{
			if (p_nIndex < 0 || p_nIndex >= m_objPoints.Count)
				return false;
			p_objPoint = (PointDraw) m_objPoints[p_nIndex];
			return true;
		}

		/// <summary>
		/// Adds a point at its sorted place.
		/// </summary>
		public void Add(long p_nSamplingIndex, double p_nVoltValue)
		{
			m_objPoints.Add(new PointDraw(0, p_nSamplingIndex, p_nVoltValue));
			Sort();
		}

		/// <summary>
		/// Finds the position of the point at a sample.
		/// </summary>
		/// <returns>false when no point sits at that sample.</returns>
		public bool GetPointDrawItem(long p_nSamplingIndex, ref int p_nIndex)
		{
			for (int i = 0; i < m_objPoints.Count; i++)
			{
				if (((PointDraw) m_objPoints[i]).m_nSamplingIndex == p_nSamplingIndex)
				{
					p_nIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when no point sits at the sample; otherwise p_nIndex gets the position of that point.
		/// </summary>
		public bool IsSampleIndexUnique(long p_nSamplingIndex, ref int p_nIndex)
		{
			return !GetPointDrawItem(p_nSamplingIndex, ref p_nIndex);
		}

		/// <summary>
		/// Gives the point at p_nIndex a new sample and voltage; the list is sorted again, so the
		/// point may move to another position.
		/// </summary>
		public void SetPointDrawItem(int p_nIndex, long p_nSamplingIndex, double p_nVoltValue)
		{
			if (p_nIndex < 0 || p_nIndex >= m_objPoints.Count)
				return;
			m_objPoints[p_nIndex] = new PointDraw(p_nIndex, p_nSamplingIndex, p_nVoltValue);
			Sort();
		}

		/// <summary>
		/// Removes the point at p_nIndex.
		/// </summary>
		public void DeletePointDrawItem(int p_nIndex)
		{
			if (p_nIndex < 0 || p_nIndex >= m_objPoints.Count)
				return;
			m_objPoints.RemoveAt(p_nIndex);
			Sort();
		}

		/// <summary>
		/// Sorts by sample index and numbers each point by its position.
		/// </summary>
		private void Sort()
		{
			m_objPoints.Sort(new PointDrawComparer());
			for (int i = 0; i < m_objPoints.Count; i++)
			{
				PointDraw objPoint = (PointDraw) m_objPoints[i];
				objPoint.m_nIndex = i;
				m_objPoints[i] = objPoint;
			}
		}

		private class PointDrawComparer : IComparer
		{
			public int Compare(object p_objX, object p_objY)
			{
				return ((PointDraw) p_objX).m_nSamplingIndex.CompareTo(((PointDraw) p_objY).m_nSamplingIndex);
			}
		}
	}
}
