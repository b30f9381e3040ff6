// Stand-in for the Chart control of System.Web.DataVisualization, which Mono does not have.
// It holds only what the Contribution page and its markup use: it binds each series' points
// from the data source and renders them as a plain HTML table, one row a point, with the
// label's #PERCENT, #VALX and #VALY keywords resolved.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    /// <summary>
    /// DataBind replaces each series' points with one point per source row, unwrapping an
    /// IListSource first. Rendering totals each series' Y values, and #PERCENT gives zero when that
    /// total is zero.
    /// </summary>
    public enum SeriesChartType
    {
        Pie
    }

    public class DataPoint
    {
        /// <summary>
        /// Unlike the library's DataPoint, whose XValue is a double and whose Y values form a
        /// YValues array, this one keeps a string and one double.
        /// </summary>
        public string XValue { get; set; }
        public double YValue { get; set; }
        public string Label { get; set; }
    }

    public class Series
    {
        private readonly Collection<DataPoint> points = new Collection<DataPoint>();

        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }

        public Collection<DataPoint> Points
        {
            get { return points; }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series this[string name]
        {
            get
            {
                foreach (Series series in this)
                {
                    if (series.Name == name)
                    {
                        return series;
                    }
                }
                throw new ArgumentException("No series named " + name);
            }
        }
    }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class Chart : WebControl
    {
        private readonly SeriesCollection series = new SeriesCollection();

        public object DataSource { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series
        {
            get { return series; }
        }

        public override void DataBind()
        {
            base.DataBind();
            IEnumerable rows = DataSource as IEnumerable;
            if (rows == null && DataSource is IListSource)
            {
                rows = ((IListSource)DataSource).GetList();
            }
            foreach (Series s in series)
            {
                s.Points.Clear();
                if (rows == null)
                {
                    continue;
                }
                foreach (object row in rows)
                {
                    DataPoint point = new DataPoint();
                    point.XValue = Convert.ToString(DataBinder.Eval(row, s.XValueMember));
                    point.YValue = Convert.ToDouble(DataBinder.Eval(row, s.YValueMembers));
                    s.Points.Add(point);
                }
            }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Table; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Series s in series)
            {
                double total = 0;
                foreach (DataPoint point in s.Points)
                {
                    total += point.YValue;
                }
                foreach (DataPoint point in s.Points)
                {
                    string label = point.Label ?? "#VALY";
                    label = label.Replace("#PERCENT", (total == 0 ? 0 : point.YValue / total).ToString("P2"))
                                 .Replace("#VALX", point.XValue)
                                 .Replace("#VALY", point.YValue.ToString());
                    writer.Write("<tr><td>");
                    writer.Write(HttpUtility.HtmlEncode(label).Replace("\n", "<br />"));
                    writer.Write("</td></tr>");
                }
            }
        }
    }
}
