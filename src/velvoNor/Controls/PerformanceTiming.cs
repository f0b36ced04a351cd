using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    #region class PerformanceTiming
    //=============================================================================
    /// <summary>
    /// PerformanceTimer 是一個計時器的元件
    /// 此計時器是採用 Windows 的 High Resolution Counter 來做測時計數的。
    /// <para>2003/5/14 由 PerformanceTimer 改名為 PerformanceTiming</para>
    /// <para>呼叫 reset() 來啟動計數器 </para> 
    /// <para>呼叫 trace("...") 或 Timer_us 來取得（自從 reset() 的呼叫以後）
    /// 經過的時間 </para> 
    /// </summary>    

    #endregion

    public class PerformanceTiming : System.ComponentModel.Component
    {
        #region private function QueryPerformanceCounter
        /// <summary>
        /// 查詢目前 Process 執行過程中， Performance Counter Value。
        /// <para>設計時間: 2003-5-14.</para>
        /// </summary>
        /// <param name="x">輸出參數，Performance Counter Value 傳出之處。</param>
        /// <returns>回傳 Windows API 執行成敗之值</returns>
        /// 
        #endregion

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]  // We won't use this maliciously
        private static extern int QueryPerformanceCounter(ref long x);

        #region private function QueryPerformanceFrequency
        /// <summary>
        /// 使用 奇異化-技法 取得硬體計數器，每秒所做的次數。
        /// <para>設計時間: 2003-5-14.</para>
        /// </summary>
        /// <param name="lpFrequency">輸出參數，待寫入 Performance Counter Value 
        /// 處。</param>
        /// <returns>回傳 Windows API 執行成敗之值</returns>
        /// 

        #endregion
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]  // We won't use this maliciously
        private static extern int QueryPerformanceFrequency(ref long lpFrequency);

        #region member variables
        //=======================================================================

        private long m_LastCount = (long)0;
        private long m_TimerFreq = (long)0;
        /// <summary>
        /// Stays zero until reset() runs, so reading Timer_us before reset() divides by zero in
        /// double arithmetic and returns Infinity instead of throwing.
        /// </summary>
        private long m_TimerStartCount = (long)0;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region constructor/ dispose
        //=======================================================================
        /// <summary>
        /// constructor
        /// </summary>
        public PerformanceTiming()
        {
            InitializeComponent();
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="container">inner container</param>
        public PerformanceTiming(System.ComponentModel.IContainer container)
        {
            // 必須有這一行來支援 Windows Forms Designer
            container.Add(this);
            // Once added, disposing the container also disposes this component.
            InitializeComponent();
        }

        /// <summary>
        /// reset 是「這個物件」的函數。啟動 PerformanceTiming 這個物件內部的
        /// 時戳。當 reset() 呼叫後，緊隨著呼叫 trace("Msg") 則會將目前時刻與 
        /// reset() 的時刻相減。所有 trace() 所計算的時間都是自從 reset() 所
        /// 被呼叫的時刻所計算的。
        /// <para>設計時間: 2003-5-14.</para>
        /// </summary>
        public void reset()
        {
            // The frequency is read first so the start count is taken last, right before the timed
            // code, and the frequency call's own cost is not counted.
            QueryPerformanceFrequency(ref m_TimerFreq);
            QueryPerformanceCounter(ref m_TimerStartCount);
        }

        /// <summary>
        /// trace 是這個物件的函數。trace() 會計算【此次呼叫】與
        /// 【函數(reset())之呼叫】兩時刻的差距值（依大小自動調整其單位 us
        /// / ms  / s）。
        /// <para>設計時間: 2003-5-14.</para>
        /// </summary>
        /// <param name="msg">置於時間值之前的訊息文字</param>
        public void trace(string msg)
        {
            // Reading Timer_us also overwrites m_LastCount with the current counter value.
            double ts = this.Timer_us;
            System.Text.StringBuilder tts = new System.Text.StringBuilder();
            // Under 1000 us the value is shown in us, under 1,000,000 in ms, otherwise in s,
            // always with two decimals; 2500 us becomes "2.50 ms" and 1500000 us becomes "1.50 s".
            if (ts < 1000)
                tts.AppendFormat("{0} Time = {1} us",msg,ts.ToString("F2"));
            else if (ts < 1000000)
                tts.AppendFormat("{0} Time = {1} ms",msg,(ts/1000).ToString("F2"));
            else
                tts.AppendFormat("{0} Time = {1} s",msg,(ts/1000000).ToString("F2"));
            System.Diagnostics.Trace.WriteLine(tts.ToString());
        }

        #endregion

        #region properties
        //=======================================================================

        /// <summary>
        /// 以 us(microseconds) 為單位，查詢自從 reset() 呼叫以後，至目前為止，
        /// 所經過的時間長度。
        /// <para>設計時間: 2003-5-14.</para>
        /// </summary>
        public double Timer_us //注意 property 首字 T
        {
            get
            {
                // This getter has a side effect: every read stores the current counter in
                // m_LastCount.
                QueryPerformanceCounter(ref m_LastCount);
                long lnCount = m_LastCount;
                lnCount -= m_TimerStartCount;
                // Casting to double before dividing avoids integer division, which would truncate
                // to whole seconds. Dividing before multiplying keeps the value small. With a
                // frequency of 10,000,000 and 25,000 elapsed counts, the result is 25,000 /
                // 10,000,000 * 1,000,000 = 2500 us.
                return ((double)lnCount / (double)m_TimerFreq * 1000000);
            }
        }

        #endregion

        #region other function
        //=======================================================================

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #endregion
    }
}
