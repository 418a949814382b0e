/*
 * Wraps payloads in frames made of a start marker, an optional four-byte length, the payload and a
 * stop marker, and pulls payloads back out of received bytes. Serialize writes the whole frame
 * into one pinned buffer. Deserialize hands the bytes to CheckData, which uses IndexOf to find the
 * start marker and then the stop marker after it.
 */
namespace System.Net.Sockets
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public sealed partial class Win32DataProtocol
    {
        private byte[] m_startData;
        private byte[] m_stopData;
        /// <summary>
        /// Only Serialize reads this flag; when it is true, the payload length is inserted after
        /// the start marker.
        /// </summary>
        private bool m_SetDataLength = false;
        private bool m_UseSendData = true;

        public bool UseSendData
        {
            get { return m_UseSendData; }
            set { m_UseSendData = value; }
        }

        public bool SetDataLength
        {
            get { return m_SetDataLength; }
            set { m_SetDataLength = value; }
        }

        public Win32DataProtocol(string startData, string stopData)
        {
            m_startData = GetArray(startData);
            m_stopData = GetArray(stopData);
        }

        public Win32DataProtocol(byte[] startData, byte[] stopData)
        {
            // The arrays are kept by reference, so later changes to the caller's arrays change
            // every frame.
            m_startData = startData;
            m_stopData = stopData;
        }

        private byte[] GetArray(string value)
        {
            // Each char becomes one byte, and Convert.ToByte throws OverflowException for a char
            // above 255.
            byte[] array = new byte[value.Length];

            for (int i = 0; i < value.Length; i++)
                array[i] = Convert.ToByte(value[i]);

            return array;
        }

        public Win32DataProtocol(byte[] startData, byte[] stopData, bool SetDataLength)
        {
            m_startData = startData;
            m_stopData = stopData;
            m_SetDataLength = SetDataLength;
        }

        public byte[] StopData
        {
            get { return m_stopData; }
        }

        public byte[] StartData
        {
            get { return m_startData; }
        }

        public unsafe byte[] Serialize(byte[] data)
        {
            // Example: a 2-byte start marker, a 2-byte stop marker, the length flag on and 10
            // payload bytes give 2 + 2 + 4 + 10 = 18 bytes.
            byte[] m_Final = new byte[m_startData.Length + m_stopData.Length + (m_SetDataLength ? 4 : 0) + data.Length];

            // fixed keeps the array from moving while the raw pointer advances past each part.
            fixed (byte* m_pFinal = m_Final)
            {
                byte* m_pointerToDataInt = m_pFinal;
                Runtime.InteropServices.Marshal.Copy(m_startData, 0, (IntPtr)m_pointerToDataInt, m_startData.Length);
                m_pointerToDataInt += m_startData.Length;

                if (m_SetDataLength)
                {
                    // The length is written in the process's native byte order.
                    Runtime.InteropServices.Marshal.WriteInt32((IntPtr)m_pointerToDataInt, data.Length);
                    m_pointerToDataInt += 4;
                }

                {
                    Runtime.InteropServices.Marshal.Copy(data, 0, (IntPtr)m_pointerToDataInt, data.Length);
                    m_pointerToDataInt += data.Length;
                }

                Runtime.InteropServices.Marshal.Copy(m_stopData, 0, (IntPtr)m_pointerToDataInt, m_stopData.Length);
            }

            return m_Final;
        }

        /// <summary>
        /// Frames lenght bytes of data starting at offset, and the length field holds lenght.
        /// Marshal.Copy throws if offset plus lenght runs past the end of data.
        /// </summary>
        public unsafe byte[] Serialize(byte[] data, int offset, int lenght)
        {
            byte[] m_Final = new byte[m_startData.Length + m_stopData.Length + (m_SetDataLength ? 4 : 0) + lenght];

            fixed (byte* m_pFinal = m_Final)
            {
                byte* m_pointerToDataInt = m_pFinal;
                Runtime.InteropServices.Marshal.Copy(m_startData, 0, (IntPtr)m_pointerToDataInt, m_startData.Length);
                m_pointerToDataInt += m_startData.Length;

                if (m_SetDataLength)
                {
                    Runtime.InteropServices.Marshal.WriteInt32((IntPtr)m_pointerToDataInt, lenght);
                    m_pointerToDataInt += 4;
                }

                {
                    Runtime.InteropServices.Marshal.Copy(data, offset, (IntPtr)m_pointerToDataInt, lenght);
                    m_pointerToDataInt += lenght;
                }

                Runtime.InteropServices.Marshal.Copy(m_stopData, 0, (IntPtr)m_pointerToDataInt, m_stopData.Length);
            }

            return m_Final;
        }

        public byte[] Deserialize(byte[] data)
        {
            // The list is discarded afterwards, together with any bytes CheckData leaves in it.
            Collections.ArrayList m_list = new Collections.ArrayList();
            m_list.AddRange(data);
            byte[] finalResult = CheckData(m_list);
            m_list.Clear();
            m_list = null;
            return finalResult;
        }

        /// <summary>
        /// Returns null if either marker is missing; otherwise it returns every byte between the
        /// markers, without consulting m_SetDataLength. On success it removes everything through
        /// the stop marker, including bytes before the start marker, so a list the caller keeps
        /// yields the next frame on the next call. Example: start [2], stop [3] and list
        /// [9,2,5,6,3,7] give start 1, stop 4 and result [5,6], and [7] remains.
        /// </summary>
        public byte[] CheckData(Collections.ArrayList m_list)
        {
            int m_start = 0;
            int m_stop = 0;
            m_start = IndexOf(m_list, 0, m_startData);

            if (m_start != -1)
            {
                // The stop search begins after the start marker, so equal markers work too.
                if ((m_stop = IndexOf(m_list, m_start + m_startData.Length, m_stopData)) != -1)
                {
                    byte[] m_final = new byte[m_stop - m_start - m_startData.Length];
                    m_list.CopyTo(m_start + m_startData.Length, m_final, 0, m_final.Length);
                    m_list.RemoveRange(0, m_stop + m_stopData.Length);
                    return m_final;
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the first index at or after m_startindex where m_data fully matches, or -1 if
        /// there is none; m_r counts matched bytes and resets on a mismatch. Example: in [1,2,3,4],
        /// [3,4] is found at 2, while [4,5] runs off the end at 3 and gives -1.
        /// </summary>
        public static int IndexOf(Collections.ArrayList m_list, int m_startindex, byte[] m_data)
        {
            int m_r = 0, m_index = -1;
            for (int m_p = m_startindex; m_p < m_list.Count; m_p++)
            {
                while (m_r < m_data.Length)
                {
                    // Once a partial match runs past the end, every later start position would run
                    // past it too.
                    if (m_list.Count <= m_p + m_r)
                        return -1;

                    if ((Byte)m_list[m_p + m_r] != m_data[m_r])
                    {
                        m_r = 0;
                        break;
                    }

                    m_r++;
                }

                if (m_r == m_data.Length)
                {
                    m_index = m_p;
                    break;
                }
            }
            return m_index;
        }

        /// <summary>
        /// Same search over a byte array.
        /// </summary>
        public static int IndexOf(byte[] m_list, int m_startindex, byte[] m_data)
        {
            int m_r = 0, m_index = -1;
            for (int m_p = m_startindex; m_p < m_list.Length; m_p++)
            {
                while (m_r < m_data.Length)
                {
                    if (m_list.Length <= m_p + m_r)
                        return -1;

                    if (m_list[m_p + m_r] != m_data[m_r])
                    {
                        m_r = 0;
                        break;
                    }

                    m_r++;
                }

                if (m_r == m_data.Length)
                {
                    m_index = m_p;
                    break;
                }
            }
            return m_index;
        }
    }
}
