/*
 * Accumulates byte ranges into one growable array. Clear empties the count but keeps the array for
 * reuse, and Tick frees the array once it stays unused.
 */
using System.Collections.Generic;

namespace cs {
	
	/// <summary>
	/// 按需动态大小的byte缓存
	/// </summary>

	public class DynamicBuffer {
		
		/// <summary>
		/// Returns the whole backing array, which is usually longer than dataCount and is null
		/// before the first AddData or after Tick releases it; read only the first dataCount bytes.
		/// </summary>
		public byte[] data
		{
			get
			{
				return m_cacheBytes;
			}
		}

        public int dataCount
        {
            get
            {
                return m_nDataCount;
            }
        }
        public DynamicBuffer() {
		}
		
		~DynamicBuffer() {
		}

		public void AddData(byte[] a_data, int a_nStartIdx, int a_nCount)
		{
			if (a_data == null) {
				return;
			}
			int dataCount = a_data.Length;
			// An invalid range returns with no change: the start and the computed last index must
			// both fall inside a_data.
			if (a_nStartIdx < 0 || a_nStartIdx >= dataCount) {
				return;
			}
			
			int end = a_nStartIdx + a_nCount - 1;
			if (end < 0 || end >= dataCount) {
				return;
			}
			
			if (m_cacheBytes == null) {
				// The first allocation leaves half again as much room: adding 10 bytes gives a
				// 15-byte array holding 10.
				int nSize = (int) (a_nCount * 1.5);
				m_cacheBytes = new byte[nSize];
				System.Buffer.BlockCopy (a_data, a_nStartIdx, m_cacheBytes, 0, a_nCount);
				m_nDataCount = a_nCount;
			} else {
				if (m_cacheBytes.Length - m_nDataCount < a_nCount) {
					
					// Growth copies into a new array 1.5 times the needed total; with 10 of 15
					// bytes used, adding 8 makes a 27-byte array holding 18.
					int nsize = (int) ( (m_nDataCount + a_nCount) * 1.5);
					byte[] applyBytes = new byte[nsize];
					if (m_nDataCount > 0) {
					System.Buffer.BlockCopy (m_cacheBytes, 0, applyBytes, 0, m_nDataCount);
					}
					System.Buffer.BlockCopy (a_data, a_nStartIdx, applyBytes, m_nDataCount, a_nCount);
					m_cacheBytes = applyBytes;
				} else {
					System.Buffer.BlockCopy (a_data, a_nStartIdx, m_cacheBytes, m_nDataCount, a_nCount);
				}
				m_nDataCount += a_nCount;
			}
		}
		
		public void Clear()
		{
			m_nDataCount = 0;
		}
		
		/// <summary>
		/// After 300 seconds of Tick time in a row with no data the array is dropped, and the timer
		/// restarts. Any Tick with data restarts it too.
		/// </summary>
		public void Tick( float a_fElapsed ) {
			if (m_nDataCount <= 0) {
				m_fTimeToRelease -= a_fElapsed;
				if (m_fTimeToRelease <= 0) {
					m_cacheBytes = null;
					m_fTimeToRelease = m_fTimeIdleToRelease;
				}
			} else {
				m_fTimeToRelease = m_fTimeIdleToRelease;
			}
		}
		
		static List<DynamicBuffer> ms_dynamicBuffers = new List<DynamicBuffer>();
		
		const float m_fTimeIdleToRelease = 300f;
		
		int m_nDataCount = 0;
        byte[] m_cacheBytes = null;
        float m_fTimeToRelease = m_fTimeIdleToRelease;
	}
}
