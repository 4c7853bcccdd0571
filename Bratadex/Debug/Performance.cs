/*
 * Takes one reading of the process working set and of the given processor-time counter, stamped
 * with local time, and formats it as a comma-separated row whose columns match TraceHeader. Clear,
 * which Dispose also calls, resets all three values to zero and DateTime.MinValue.
 */
using System;
using System.Diagnostics;
using Bratadex.Api;

namespace Bratadex.Debug
{
	[Serializable]
	public class Performance : ICloneable, IDisposable
	{
		private long m_nWorkingSet;
		private float m_fProcessorTime;
		private DateTime m_dtMeasure;

		public static string TraceHeader()
		{
			return "MeasurementTime,WorkingSet,ProcessorTime";
		}

		public Performance(PerformanceCounter pcProcessorTime)
		{
			// A null counter skips the reading, so the fields keep their defaults, which equal
			// what Clear sets.
			if(pcProcessorTime != null)
			{
				Clear();

				m_dtMeasure = DateTime.Now;

				m_nWorkingSet = Environment.WorkingSet;
				m_fProcessorTime = pcProcessorTime.NextValue();
			}
		}

		private void ReleaseManaged()
		{
			Clear();
		}

		public virtual void Clear()
		{
			m_dtMeasure = DateTime.MinValue;
			m_nWorkingSet = 0;
			m_fProcessorTime = 0;
		}

		public virtual object Clone()
		{
			return Bratadex.Api.Object.Clone(this);
		}

		public override string ToString()
		{
			string DF = "yyyy/MM/dd HH:mm:ss.fff";

			// Processor time is padded to three integer digits and five decimals, so 7.5 prints as
			// 007.50000.
			return string.Format("{0},{1},{2:000.00000}", m_dtMeasure.ToString(DF), m_nWorkingSet, m_fProcessorTime);
		}

		// Propiedades
		public long WorkingSet
		{
			get { return m_nWorkingSet; }
			set { m_nWorkingSet = value; }
		}

		public float ProcessorTime
		{
			get { return m_fProcessorTime; }
			set { m_fProcessorTime = value; }
		}

		public DateTime MeasurementTime
		{
			get { return m_dtMeasure; }
			set { m_dtMeasure = value; }
		}

		#region IDisposable Members

		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				// get rid of managed resources
				ReleaseManaged();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
