/*
 * WPF window that drives a Firefox browser through Selenium, reads tables from a web portal into
 * memory and then stores them. Button_Click must run first: it opens the browser at the configured
 * "Portal" address, fills the login fields and creates the two bags that the other handlers use,
 * so the other handlers fail if they run before it. Button_Click_1 reads one page of drug rows.
 * Button_Click_4 pages through card rows until it reaches times that are already stored.
 * Button_Click_2 and Button_Click_5 pass the collected rows to their insert methods in parallel.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Support.UI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;


namespace XMLBHYT
{
    /// <summary>
    /// Interaction logic for getDanhMucBHYT.xaml
    /// </summary>
    public partial class getDanhMucBHYT : Window
    {
        public getDanhMucBHYT()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing the window quits the browser that the login opened.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The null-conditional call covers closing the window before any browser was opened.
            driver?.Quit();
        }

        private FirefoxDriver driver;
        private ConcurrentBag<tb_dm_thuoc> dmthuocs;
        private ConcurrentBag<tb_thetam> thetams;


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var option = new FirefoxOptions();
            // Any earlier browser is quit before a new one starts, so repeated clicks do not leave
            // several Firefox instances running.
            driver?.Quit();
            driver = new FirefoxDriver(option);
            driver.Navigate().GoToUrl(ApplicationConfigs.getApplicationConfig("Portal"));
            var eles = driver.FindElements(By.XPath("//*[@id='macskcb']"));
            var userlogin = driver.FindElements(By.XPath("//*[@id='username']"));
            var passlogin = driver.FindElements(By.XPath("//*[@id='password']"));
            var imgcode = driver.FindElements(By.XPath("//*[@id='Captcha_IMG1']"));


            // FindElements returns an empty list instead of throwing when a field is absent, so
            // each field is filled only if the page shows it.
            if (eles.Any())
                eles.First().SendKeys("<FACILITY_CODE>");
            if (userlogin.Any())
                userlogin.First().SendKeys("<USERNAME>");
            if (passlogin.Any())
                passlogin.First().SendKeys("<PASSWORD>");
            // Each login replaces both bags, which discards any rows gathered before it.
            dmthuocs = new ConcurrentBag<tb_dm_thuoc>();
            thetams = new ConcurrentBag<tb_thetam>();
            
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
          
            // FindElement throws NoSuchElementException when no table has the id typed into idRow.
            var gvLichSu_DXDataRow0 = driver.FindElement(By.XPath($"//table[@id='{idRow.Text}']"));
            // Only rows with this class are read as data rows, which leaves out header and pager
            // rows.
            var rows = gvLichSu_DXDataRow0.FindElements(By.XPath("./tbody/tr[@class='dxgvDataRow_EIS']"));
            MessageBox.Show(rows.Count.ToString());
            // Rows are read one at a time, since the driver takes one command at a time.
            foreach (var rowsele in rows)
            {
                IList<IWebElement> cells = rowsele.FindElements(By.XPath("./td"));


                // Fixed positions follow the portal's column layout; cell 34 is skipped, and a row
                // with fewer than 50 cells throws.
                dmthuocs.Add(new tb_dm_thuoc
                {
                    ma = cells[4].Text,
                    ma_hc_ax = cells[5].Text,
                    hoat_chat = cells[6].Text,
                    hoat_chat_ax = cells[7].Text,
                    ten_thuoc = cells[8].Text,
                    ten_thuoc_ax = cells[9].Text,
                    loai_thuoc = cells[10].Text,
                    don_vi_tinh = cells[11].Text,
                    so_luong = cells[12].Text,
                    ma_duong_dung = cells[13].Text,
                    ma_duong_dung_ax = cells[14].Text,
                    duong_dung = cells[15].Text,
                    duong_dung_ax = cells[16].Text,
                    ham_luong = cells[17].Text,
                    quy_cach = cells[18].Text,
                    tieu_chuan = cells[19].Text,
                    gia_ban = cells[20].Text,
                    gia_bao_hiem = cells[21].Text,
                    nha_sx = cells[22].Text,
                    nuoc_sx = cells[23].Text,
                    ten_nha_thau = cells[24].Text,
                    quyet_dinh = cells[25].Text,
                    so_dk = cells[26].Text,
                    so_dk_ax = cells[27].Text,
                    dang_bao_che = cells[28].Text,
                    tu_ngay = cells[29].Text,
                    den_ngay = cells[30].Text,
                    loai_thau = cells[31].Text,
                    mn_9324 = cells[32].Text,
                    ma_nhom_5937 = cells[33].Text,
                    nhom_thau = cells[35].Text,
                    hinh_thuc_dau_thau = cells[36].Text,
                    ma_dvkt = cells[37].Text,
                    don_vi_dau_thau = cells[38].Text,
                    bo_phan_su_dung = cells[39].Text,
                    ten_khoa_hoc = cells[40].Text,
                    nguon_goc = cells[41].Text,
                    duoc_lieu_nhap = cells[42].Text,
                    ti_le_hu_hao_che_bien = cells[43].Text,
                    ti_le_hu_hao_su_dung = cells[44].Text,
                    tieu_chuan_chat_luong = cells[45].Text,
                    pp_che_bien = cells[46].Text,
                    ma_dl_nhap = cells[47].Text,
                    ma_dl_che_bien = cells[48].Text,
                    tt_thau = cells[49].Text,
                });
            }
            MessageBox.Show($"Xong trang");
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Parallel.ForEach calls tb_dm_thuoc.insert from several threads at once. The bag
            // keeps its contents afterwards, so a second click passes the same rows to insert
            // again.
            Parallel.ForEach(dmthuocs, (thuoc) =>
            {
                tb_dm_thuoc.insert(thuoc);
            });
            MessageBox.Show("Done thuốc");

        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            // Each pass finds the elements whose id equals idxoa.Text, clicks one at random and
            // then clicks the element with id btnCo_CD; any exception causes a one-second pause
            // before the next pass. Random.Next's upper bound is exclusive, so the index stays in
            // range. When no elements are found, ElementAt(0) throws, the exception is caught, and
            // the loop condition then ends the loop.
            Random random = new Random();
            IEnumerable<IWebElement> pagenavi;
            do
            {
                pagenavi = driver.FindElements(By.XPath($"//*[@id='{idxoa.Text}']"));
                try
                {
                    pagenavi.ElementAt(random.Next(0, pagenavi.Count())).Click();
                    driver.FindElement(By.XPath("//*[@id='btnCo_CD']")).Click();
                }
                catch (Exception ex)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
            while (pagenavi.Count() > 0);
        }
        /// <summary>
        /// Builds a condition for WebDriverWait.Until that returns the element once it is displayed
        /// and enabled, and null otherwise; Until treats null as not ready and polls again.
        /// </summary>
        public static Func<IWebDriver, IWebElement> ElementIsClickable(By locator)

        {

            return driver =>

            {

                var element = driver.FindElement(locator);

                return (element != null && element.Displayed && element.Enabled)

                    ? element

                    : null;

            };
        }
        /// <summary>
        /// Pauses the calling thread by polling a condition that becomes true only after delay
        /// milliseconds have passed since the call; the condition never queries the browser.
        /// </summary>
        public void Wait(int delay, int interval, FirefoxDriver firefoxDriver)
        {

            var utcNowCached = DateTime.Now;

            var waitForBrowserTime =

                new WebDriverWait(firefoxDriver, TimeSpan.FromMilliseconds(delay))

                { PollingInterval = TimeSpan.FromMilliseconds(interval) };

            waitForBrowserTime.Until(wd =>
                    (

                      DateTime.Now - utcNowCached -

                      TimeSpan.FromMilliseconds(delay)

                      > TimeSpan.Zero));

        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            // The result is compared below with issue times in yyyyMMddHHmmss numeric form.
            long maxthoidiem = tb_thetam.getMaxThoiDiemCap();
            // int.Parse throws FormatException when thang is not a number. With 0 the loop below
            // does not run, and value stays at today's midnight.
            int tru = int.Parse(thang.Text);
            DateTime value = DateTime.Today;
            // The first pass moves to the first of this month and each later pass one month back;
            // e.g. with 2 from the 15th of March, pass one gives 1 March, pass two 1 February.
            for (int i = 0; i < tru; i++)
            {
                value = value.AddDays(-value.Day + 1).AddMonths(i > 0 ? -1 : 0);
            }
            // The cutoff is the earlier of the stored maximum and the computed month start; the
            // first of a month at midnight gives a number ending in 01000000.
            maxthoidiem = Math.Min(maxthoidiem, long.Parse(value.ToString("yyyyMMddHHmmss")));
            while (true)
            {
                Wait(1000, 1000, driver);
                var bang = driver.FindElement(By.XPath($"//table[@id='gvLichSu_DXMainTable']"));
                var rows = bang.FindElements(By.XPath("./tbody/tr[@class='dxgvDataRow_EIS']"));
                Boolean isfull = false;
                foreach (var row in rows)
                {
                    var cells = row.FindElements(By.XPath("./td"));
                    var thoidiemcap = cells[9].Text;
                    // Rearranges text in the "dd/MM/yyyy HH:mm:ss" layout into yyyyMMddHHmmss
                    // digits by position: year from 6-9, month 3-4, day 0-1, hour 11-12, minute
                    // 14-15 and second 17-18. Shorter text throws ArgumentOutOfRangeException.
                    thoidiemcap = thoidiemcap.Substring(6, 4) + thoidiemcap.Substring(3, 2) + thoidiemcap.Substring(0, 2) + thoidiemcap.Substring(11, 2) + thoidiemcap.Substring(14, 2) + thoidiemcap.Substring(17, 2);
                    var thoidiemcapint = long.Parse(thoidiemcap);
                    // Stopping at the first row at or before the cutoff relies on the table
                    // listing newer times before older ones; that row and the rows after it are
                    // not collected.
                    if (thoidiemcapint <= maxthoidiem)
                    {
                       isfull = true;
                        break;
                    }
                    var the =   new tb_thetam
                    {
                        ho_ten = cells[1].Text,
                        ma_so_bhxh = cells[2].Text,
                        ngay_sinh = cells[3].Text,
                        gioi_tinh = cells[4].Text,
                        so_cccd = cells[5].Text,
                        nguoi_giam_ho = cells[6].Text,
                        doi_tuong = cells[7].Text,
                        log_dia_chi = cells[8].Text,
                        thoi_diem_cap = cells[9].Text,
                        thoi_diem_cap_int = thoidiemcapint
                    };
                    thetams.Add(the);
                }
                if (isfull)
                {
                    break;
                }
                var pagenavi = driver.FindElement(By.XPath("//img[@class='dxWeb_pNext_EIS']"));
                try
                {
                    // If the click on the next-page image throws, paging ends as it does when the
                    // cutoff is reached.
                    pagenavi.Click();
                }
                catch (Exception ex)
                {
                    break;
                }
            }
            // The count includes rows from earlier runs, because the bag is reset only at login.
            MessageBox.Show($"Xong {thetams.Count}");

        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            // As with the drugs, tb_thetam.inser is called from several threads at once, and the
            // bag is not cleared afterwards.
            Parallel.ForEach(thetams, the => {
                tb_thetam.inser(the);
            });
            MessageBox.Show("Xong all");
        }
    }
}
