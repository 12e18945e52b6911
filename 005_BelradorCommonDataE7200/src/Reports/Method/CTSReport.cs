/*
 * Defines a printable report on Telerik Reporting's Report base class. It keeps its page sections,
 * tables and text boxes as fields. The constructor only calls InitializeComponent, which by the
 * standard Telerik designer pattern creates and arranges these items. Until that call, every field
 * is an ordinary reference holding null, so any code that reads or changes the items must run
 * after construction. The class is partial, so any other CTSReport declarations in this namespace
 * and assembly merge into this one type.
 */
namespace Belrador.Common.Data.E7200.Reports.Method
{
    /// <summary>
    /// Summary description for CTSReport.
    /// </summary>
    public partial class CTSReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// These three fields follow Telerik's banded layout. The page header section is drawn at
        /// the top of each page, the detail section once for each record of the report's data, and
        /// the page footer section at the bottom of each page.
        /// </summary>
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        /// <summary>
        /// Text boxes declared private, like this one, can be reached only from code inside
        /// CTSReport. Callers elsewhere cannot set their values directly.
        /// </summary>
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox206;
        private Telerik.Reporting.TextBox textBox207;
        private Telerik.Reporting.TextBox textBox99;
        private Telerik.Reporting.TextBox textBox2;
        /// <summary>
        /// table1 and the text boxes declared with it are internal rather than private. Any code in
        /// the same assembly can read or change them, for example to adjust values before the
        /// report is rendered. Making them private would break such access at compile time.
        /// Renaming them would too, since the names are part of the assembly-wide surface.
        /// </summary>
        internal Telerik.Reporting.Table table1;
        internal Telerik.Reporting.TextBox textBox19;
        internal Telerik.Reporting.TextBox textBox25;
        internal Telerik.Reporting.TextBox textBox31;
        internal Telerik.Reporting.TextBox textBox43;
        internal Telerik.Reporting.TextBox textBox51;
        internal Telerik.Reporting.TextBox textBox61;
        internal Telerik.Reporting.TextBox textBox20;
        internal Telerik.Reporting.TextBox textBox26;
        internal Telerik.Reporting.TextBox textBox32;
        internal Telerik.Reporting.TextBox textBox44;
        internal Telerik.Reporting.TextBox textBox52;
        internal Telerik.Reporting.TextBox textBox62;
        internal Telerik.Reporting.TextBox textBox21;
        internal Telerik.Reporting.TextBox textBox27;
        internal Telerik.Reporting.TextBox textBox33;
        internal Telerik.Reporting.TextBox textBox45;
        internal Telerik.Reporting.TextBox textBox53;
        internal Telerik.Reporting.TextBox textBox63;
        internal Telerik.Reporting.TextBox textBox23;
        internal Telerik.Reporting.TextBox textBox29;
        internal Telerik.Reporting.TextBox textBox35;
        internal Telerik.Reporting.TextBox textBox47;
        internal Telerik.Reporting.TextBox textBox55;
        internal Telerik.Reporting.TextBox textBox65;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox17;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox18;
        private Telerik.Reporting.TextBox textBox4;
        /// <summary>
        /// Private and internal text boxes alternate in this run. Only textBox24, textBox30,
        /// textBox42, textBox48 and textBox50 are internal and reachable from the rest of the
        /// assembly. The ones between them stay private to the report.
        /// </summary>
        internal Telerik.Reporting.TextBox textBox24;
        private Telerik.Reporting.TextBox textBox5;
        internal Telerik.Reporting.TextBox textBox30;
        private Telerik.Reporting.TextBox textBox6;
        internal Telerik.Reporting.TextBox textBox42;
        private Telerik.Reporting.TextBox textBox8;
        internal Telerik.Reporting.TextBox textBox48;
        private Telerik.Reporting.TextBox textBox9;
        internal Telerik.Reporting.TextBox textBox50;
        private Telerik.Reporting.TextBox textBox11;
        /// <summary>
        /// table3 and every table declared after it are private, unlike table1. Code outside
        /// CTSReport cannot reach them and has no direct handle on their cells.
        /// </summary>
        private Telerik.Reporting.Table table3;
        private Telerik.Reporting.TextBox textBox72;
        private Telerik.Reporting.TextBox textBox78;
        private Telerik.Reporting.TextBox textBox84;
        private Telerik.Reporting.TextBox textBox73;
        private Telerik.Reporting.TextBox textBox79;
        private Telerik.Reporting.TextBox textBox85;
        private Telerik.Reporting.TextBox textBox74;
        private Telerik.Reporting.TextBox textBox80;
        private Telerik.Reporting.TextBox textBox86;
        private Telerik.Reporting.TextBox textBox75;
        private Telerik.Reporting.TextBox textBox81;
        private Telerik.Reporting.TextBox textBox87;
        private Telerik.Reporting.TextBox textBox77;
        private Telerik.Reporting.TextBox textBox83;
        private Telerik.Reporting.TextBox textBox89;
        private Telerik.Reporting.TextBox textBox71;
        private Telerik.Reporting.TextBox textBox90;
        private Telerik.Reporting.Table table4;
        private Telerik.Reporting.TextBox textBox188;
        private Telerik.Reporting.TextBox textBox200;
        private Telerik.Reporting.TextBox textBox92;
        private Telerik.Reporting.TextBox textBox93;
        private Telerik.Reporting.TextBox textBox94;
        private Telerik.Reporting.TextBox textBox105;
        private Telerik.Reporting.TextBox textBox106;
        private Telerik.Reporting.TextBox textBox107;
        private Telerik.Reporting.TextBox textBox96;
        private Telerik.Reporting.TextBox textBox102;
        private Telerik.Reporting.TextBox textBox97;
        private Telerik.Reporting.TextBox textBox100;
        private Telerik.Reporting.TextBox textBox103;
        private Telerik.Reporting.TextBox textBox98;
        private Telerik.Reporting.TextBox textBox101;
        private Telerik.Reporting.TextBox textBox104;
        private Telerik.Reporting.TextBox textBox66;
        /// <summary>
        /// table2 is declared after table3 and table4. The numbering of these fields does not
        /// reflect their declaration order, so no field's position in the report can be inferred
        /// from its number.
        /// </summary>
        private Telerik.Reporting.Table table2;
        private Telerik.Reporting.TextBox textBox68;
        private Telerik.Reporting.TextBox textBox70;
        private Telerik.Reporting.TextBox textBox67;
        private Telerik.Reporting.TextBox textBox69;
        private Telerik.Reporting.TextBox textBox91;
        private Telerik.Reporting.TextBox textBox108;
        private Telerik.Reporting.Table table5;
        private Telerik.Reporting.TextBox textBox110;
        private Telerik.Reporting.TextBox textBox112;
        private Telerik.Reporting.TextBox textBox111;
        private Telerik.Reporting.TextBox textBox113;
        private Telerik.Reporting.TextBox textBox109;
        private Telerik.Reporting.Table table6;
        private Telerik.Reporting.TextBox textBox114;
        private Telerik.Reporting.TextBox textBox122;
        private Telerik.Reporting.TextBox textBox116;
        private Telerik.Reporting.TextBox textBox120;
        private Telerik.Reporting.TextBox textBox117;
        private Telerik.Reporting.TextBox textBox123;
        private Telerik.Reporting.TextBox textBox118;
        private Telerik.Reporting.TextBox textBox121;
        private Telerik.Reporting.TextBox textBox119;
        private Telerik.Reporting.TextBox textBox124;
        private Telerik.Reporting.TextBox textBox115;
        private Telerik.Reporting.TextBox textBox163;
        private Telerik.Reporting.Table table8;
        private Telerik.Reporting.TextBox textBox165;
        private Telerik.Reporting.TextBox textBox167;
        private Telerik.Reporting.TextBox textBox168;
        private Telerik.Reporting.TextBox textBox170;
        private Telerik.Reporting.TextBox textBox164;
        private Telerik.Reporting.TextBox textBox166;
        private Telerik.Reporting.Table table10;
        private Telerik.Reporting.TextBox textBox174;
        private Telerik.Reporting.TextBox textBox177;
        private Telerik.Reporting.TextBox textBox175;
        private Telerik.Reporting.TextBox textBox176;
        private Telerik.Reporting.TextBox textBox172;
        private Telerik.Reporting.TextBox textBox125;
        private Telerik.Reporting.Table table7;
        private Telerik.Reporting.TextBox textBox130;
        private Telerik.Reporting.TextBox textBox140;
        private Telerik.Reporting.TextBox textBox132;
        private Telerik.Reporting.TextBox textBox142;
        private Telerik.Reporting.TextBox textBox126;
        private Telerik.Reporting.Table table12;
        private Telerik.Reporting.TextBox textBox148;
        private Telerik.Reporting.TextBox textBox156;
        private Telerik.Reporting.TextBox textBox149;
        private Telerik.Reporting.TextBox textBox157;
        private Telerik.Reporting.TextBox textBox150;
        private Telerik.Reporting.TextBox textBox158;
        private Telerik.Reporting.TextBox textBox151;
        private Telerik.Reporting.TextBox textBox159;
        private Telerik.Reporting.TextBox textBox147;
        private Telerik.Reporting.TextBox textBox131;
        private Telerik.Reporting.TextBox textBox133;
        private Telerik.Reporting.TextBox textBox145;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox28;
        private Telerik.Reporting.TextBox textBox34;
        private Telerik.Reporting.TextBox textBox36;
        private Telerik.Reporting.TextBox textBox37;
        /// <summary>
        /// table9 and the text boxes that follow are, like the other later fields, plain private
        /// references. They are only usable once the constructor has finished.
        /// </summary>
        private Telerik.Reporting.Table table9;
        private Telerik.Reporting.TextBox textBox58;
        private Telerik.Reporting.TextBox textBox40;
        private Telerik.Reporting.TextBox textBox46;
        private Telerik.Reporting.TextBox textBox41;
        private Telerik.Reporting.TextBox textBox57;
        private Telerik.Reporting.TextBox textBox49;
        private Telerik.Reporting.TextBox textBox56;
        private Telerik.Reporting.TextBox textBox38;
        private Telerik.Reporting.TextBox textBox39;
        private Telerik.Reporting.TextBox textBox16;
        private Telerik.Reporting.TextBox textBox22;
        private Telerik.Reporting.TextBox textBox54;
        private Telerik.Reporting.TextBox textBox59;
        private Telerik.Reporting.TextBox textBox60;
        private Telerik.Reporting.TextBox textBox64;
        private Telerik.Reporting.TextBox textBox76;
        private Telerik.Reporting.TextBox textBox82;
        private Telerik.Reporting.TextBox textBox88;
        private Telerik.Reporting.TextBox textBox95;
        private Telerik.Reporting.TextBox textBox127;
        private Telerik.Reporting.TextBox textBox128;
        private Telerik.Reporting.TextBox textBox129;
        private Telerik.Reporting.TextBox textBox134;

        /// <summary>
        /// The public parameterless constructor lets the report be created with new CTSReport().
        /// InitializeComponent has to stay as its first step. Any added setup that touches the
        /// sections, tables or text boxes belongs after that call, since before it those fields
        /// still hold null and using them would throw a NullReferenceException.
        /// </summary>
        public CTSReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }
    }
}
