/*
 * Declares the CTSC2Report class, a Telerik Reporting report, as one part of a partial class. It
 * holds references to a page header, a detail section, a page footer, several tables and many text
 * boxes. Its constructor only calls InitializeComponent. None of the fields has an initializer, so
 * each holds null until something assigns it. Most fields are private. table1 and a group of text
 * boxes are internal, so other code in the same assembly can reach them once an instance exists.
 */
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Belrador.Common.Data.E7200.Reports.Method
{
    public partial class CTSC2Report : Telerik.Reporting.Report
    {
        /// <summary>
        /// These three fields hold the report's bands: a header repeated on each page, the detail
        /// body, and a footer repeated on each page.
        /// </summary>
        private PageHeaderSection pageHeaderSection1;
        private DetailSection detail;
        private PageFooterSection pageFooterSection1;
        /// <summary>
        /// Private items can be reached only from code inside this class, across every part of the
        /// partial declaration. Renaming or removing one means changing each place in the class
        /// that refers to it.
        /// </summary>
        private TextBox textBox1;
        private TextBox textBox206;
        private TextBox textBox207;
        private TextBox textBox99;
        private TextBox textBox2;
        /// <summary>
        /// table1 is internal rather than private, as are the text boxes declared from here through
        /// textBox65. Any type in this assembly can read or change them directly, so making them
        /// private would break such callers.
        /// </summary>
        internal Table table1;
        internal TextBox textBox19;
        internal TextBox textBox25;
        internal TextBox textBox31;
        internal TextBox textBox43;
        internal TextBox textBox51;
        internal TextBox textBox61;
        internal TextBox textBox20;
        internal TextBox textBox26;
        internal TextBox textBox32;
        internal TextBox textBox44;
        internal TextBox textBox52;
        internal TextBox textBox62;
        internal TextBox textBox21;
        internal TextBox textBox27;
        internal TextBox textBox33;
        internal TextBox textBox45;
        internal TextBox textBox53;
        internal TextBox textBox63;
        internal TextBox textBox23;
        internal TextBox textBox29;
        internal TextBox textBox35;
        internal TextBox textBox47;
        internal TextBox textBox55;
        internal TextBox textBox65;
        /// <summary>
        /// From here private and internal text boxes alternate. textBox24, textBox30, textBox42,
        /// textBox48 and textBox50 are internal, and their neighbours are private. Check the access
        /// of each field on its own line rather than judging it from its place in the list.
        /// </summary>
        private TextBox textBox13;
        private TextBox textBox14;
        private TextBox textBox15;
        private TextBox textBox17;
        private TextBox textBox12;
        private TextBox textBox3;
        private TextBox textBox18;
        private TextBox textBox4;
        internal TextBox textBox24;
        private TextBox textBox5;
        internal TextBox textBox30;
        private TextBox textBox6;
        internal TextBox textBox42;
        private TextBox textBox8;
        internal TextBox textBox48;
        private TextBox textBox9;
        internal TextBox textBox50;
        private TextBox textBox11;
        /// <summary>
        /// Each Table field is followed by a run of text boxes. The order of declarations sets no
        /// parent or child link between them. That link exists only where code assigns these items
        /// into the layout.
        /// </summary>
        private Table table3;
        private TextBox textBox72;
        private TextBox textBox78;
        private TextBox textBox84;
        private TextBox textBox73;
        private TextBox textBox79;
        private TextBox textBox85;
        private TextBox textBox74;
        private TextBox textBox80;
        private TextBox textBox86;
        private TextBox textBox75;
        private TextBox textBox81;
        private TextBox textBox87;
        private TextBox textBox77;
        private TextBox textBox83;
        private TextBox textBox89;
        private TextBox textBox71;
        private TextBox textBox90;
        private Table table4;
        private TextBox textBox188;
        private TextBox textBox200;
        private TextBox textBox92;
        private TextBox textBox93;
        private TextBox textBox94;
        private TextBox textBox105;
        private TextBox textBox106;
        private TextBox textBox107;
        private TextBox textBox96;
        private TextBox textBox102;
        private TextBox textBox97;
        private TextBox textBox100;
        private TextBox textBox103;
        private TextBox textBox98;
        private TextBox textBox101;
        private TextBox textBox104;
        private TextBox textBox66;
        /// <summary>
        /// Tables from here on are private. Only code within this class can change their columns,
        /// rows or cell contents.
        /// </summary>
        private Table table2;
        private TextBox textBox68;
        private TextBox textBox70;
        private TextBox textBox67;
        private TextBox textBox69;
        private TextBox textBox91;
        private TextBox textBox108;
        private Table table5;
        private TextBox textBox110;
        private TextBox textBox112;
        private TextBox textBox111;
        private TextBox textBox113;
        private TextBox textBox109;
        private Table table6;
        private TextBox textBox114;
        private TextBox textBox122;
        private TextBox textBox116;
        private TextBox textBox120;
        private TextBox textBox117;
        private TextBox textBox123;
        private TextBox textBox118;
        private TextBox textBox121;
        private TextBox textBox119;
        private TextBox textBox124;
        private TextBox textBox115;
        private TextBox textBox163;
        private Table table8;
        private TextBox textBox165;
        private TextBox textBox167;
        private TextBox textBox168;
        private TextBox textBox170;
        private TextBox textBox164;
        private TextBox textBox166;
        private Table table10;
        private TextBox textBox174;
        private TextBox textBox177;
        private TextBox textBox175;
        private TextBox textBox176;
        private TextBox textBox172;
        private TextBox textBox125;
        private Table table7;
        private TextBox textBox130;
        private TextBox textBox140;
        private TextBox textBox132;
        private TextBox textBox142;
        private TextBox textBox126;
        private Table table12;
        private TextBox textBox148;
        private TextBox textBox156;
        private TextBox textBox149;
        private TextBox textBox157;
        private TextBox textBox150;
        private TextBox textBox158;
        private TextBox textBox151;
        private TextBox textBox159;
        private TextBox textBox147;
        private TextBox textBox131;
        private TextBox textBox133;
        private TextBox textBox145;
        private TextBox textBox7;
        private TextBox textBox10;
        private TextBox textBox28;
        private TextBox textBox34;
        private TextBox textBox36;
        private TextBox textBox37;
        /// <summary>
        /// table9 and the text boxes declared after it follow the same pattern. The name numbers
        /// are not in sequence and do not tell where an item sits in the layout.
        /// </summary>
        private Table table9;
        private TextBox textBox58;
        private TextBox textBox40;
        private TextBox textBox46;
        private TextBox textBox41;
        private TextBox textBox57;
        private TextBox textBox49;
        private TextBox textBox56;
        private TextBox textBox38;
        private TextBox textBox39;
        private TextBox textBox54;
        private TextBox textBox59;
        private TextBox textBox60;
        private TextBox textBox64;
        private TextBox textBox76;
        private TextBox textBox82;
        private TextBox textBox88;
        private TextBox textBox95;
        private TextBox textBox127;
        private TextBox textBox128;
        private TextBox textBox129;
        /// <summary>
        /// table11 is the last table field. The text boxes after it are private like the rest of
        /// this group.
        /// </summary>
        private Table table11;
        private TextBox textBox16;
        private TextBox textBox22;
        private TextBox textBox134;
        private TextBox textBox135;
        private TextBox textBox136;
        private TextBox textBox137;
        private TextBox textBox138;
        private TextBox textBox139;
        private TextBox textBox146;
        private TextBox textBox152;
        private TextBox textBox141;
        private TextBox textBox143;
        private TextBox textBox144;
        private TextBox textBox153;
        private TextBox textBox155;
        private TextBox textBox154;
        private TextBox textBox160;

        /// <summary>
        /// The constructor runs InitializeComponent as its only step. Any setup added here that
        /// uses the sections, tables or text boxes must come after that call, because before it
        /// those fields still hold null and using them throws a NullReferenceException.
        /// </summary>
        public CTSC2Report()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }
    }
}
