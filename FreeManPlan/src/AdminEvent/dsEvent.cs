using System.Diagnostics;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Data;
using System.Runtime.Serialization;
namespace se.alvotix.FreeManPlan.AdminEvent
{
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("dsEvent")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class dsEvent : DataSet
    {
        private EventInfoDataTable tableEventInfo;
        
        private System.Data.SchemaSerializationMode _schemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
        
        [DebuggerNonUserCode()]
        public dsEvent()
        {
            this.BeginInit();
            this.InitClass();
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }
        
        [DebuggerNonUserCode()]
        protected dsEvent(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false)
        {
            if ((this.IsBinarySerialized(info, context) == true))
            {
                this.InitVars(false);
                System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == System.Data.SchemaSerializationMode.IncludeSchema))
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                XmlTextReader schemaReader = new XmlTextReader(new System.IO.StringReader(strSchema));
                schemaReader.XmlResolver = null;
                ds.ReadXmlSchema(schemaReader);
                if ((ds.Tables["EventInfo"] != null))
                {
                    base.Tables.Add(new EventInfoDataTable(ds.Tables["EventInfo"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else
            {
                XmlTextReader schemaReader = new XmlTextReader(new System.IO.StringReader(strSchema));
                schemaReader.XmlResolver = null;
                this.ReadXmlSchema(schemaReader);
            }
            this.GetSerializationData(info, context);
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        [DebuggerNonUserCode()]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EventInfoDataTable EventInfo
        {
            get
            {
                return this.tableEventInfo;
            }
        }
        
        [DebuggerNonUserCode()]
        [Browsable(true)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        public override System.Data.SchemaSerializationMode SchemaSerializationMode
        {
            get
            {
                return this._schemaSerializationMode;
            }
            set
            {
                this._schemaSerializationMode = value;
            }
        }
        
        [DebuggerNonUserCode()]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public new System.Data.DataTableCollection Tables
        {
            get
            {
                return base.Tables;
            }
        }
        
        [DebuggerNonUserCode()]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public new System.Data.DataRelationCollection Relations
        {
            get
            {
                return base.Relations;
            }
        }
        
        [DebuggerNonUserCode()]
        protected override void InitializeDerivedDataSet()
        {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [DebuggerNonUserCode()]
        public override System.Data.DataSet Clone()
        {
            dsEvent cln = ((dsEvent)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [DebuggerNonUserCode()]
        protected override bool ShouldSerializeTables()
        {
            return false;
        }
        
        [DebuggerNonUserCode()]
        protected override bool ShouldSerializeRelations()
        {
            return false;
        }
        
        [DebuggerNonUserCode()]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader)
        {
            if ((this.DetermineSchemaSerializationMode(reader) == System.Data.SchemaSerializationMode.IncludeSchema))
            {
                this.Reset();
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["EventInfo"] != null))
                {
                    base.Tables.Add(new EventInfoDataTable(ds.Tables["EventInfo"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else
            {
                this.ReadXml(reader);
                this.InitVars();
            }
        }
        
        [DebuggerNonUserCode()]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;
            return XmlSchema.Read(new XmlTextReader(stream), null);
        }
        
        [DebuggerNonUserCode()]
        internal void InitVars()
        {
            this.InitVars(true);
        }
        
        [DebuggerNonUserCode()]
        internal void InitVars(bool initTable)
        {
            this.tableEventInfo = ((EventInfoDataTable)(base.Tables["EventInfo"]));
            if ((initTable == true))
            {
                if ((this.tableEventInfo != null))
                {
                    this.tableEventInfo.InitVars();
                }
            }
        }
        
        [DebuggerNonUserCode()]
        private void InitClass()
        {
            this.DataSetName = "dsEvent";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/dsEvent.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableEventInfo = new EventInfoDataTable();
            base.Tables.Add(this.tableEventInfo);
        }
        
        [DebuggerNonUserCode()]
        private bool ShouldSerializeEventInfo()
        {
            return false;
        }
        
        [DebuggerNonUserCode()]
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove))
            {
                this.InitVars();
            }
        }
        
        [DebuggerNonUserCode()]
        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs)
        {
            dsEvent ds = new dsEvent();
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            XmlSchemaAny any = new XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace))
            {
                MemoryStream s1 = new MemoryStream();
                MemoryStream s2 = new MemoryStream();
                try
                {
                    XmlSchema schema = null;
                    dsSchema.Write(s1);
                    for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); )
                    {
                        schema = ((XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        if ((s1.Length == s2.Length))
                        {
                            s1.Position = 0;
                            s2.Position = 0;
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); )
                            {
                                ;
                            }
                            if ((s1.Position == s1.Length))
                            {
                                return type;
                            }
                        }
                    }
                }
                finally
                {
                    if ((s1 != null))
                    {
                        s1.Close();
                    }
                    if ((s2 != null))
                    {
                        s2.Close();
                    }
                }
            }
            xs.Add(dsSchema);
            return type;
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [Serializable()]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EventInfoDataTable : System.Data.DataTable, System.Collections.IEnumerable
        {
            private System.Data.DataColumn columnLastName;
            
            private System.Data.DataColumn columnUserId;
            
            private System.Data.DataColumn columnName;
            
            private System.Data.DataColumn columnEventId;
            
            private System.Data.DataColumn columnProject;
            
            private System.Data.DataColumn columnFirstName;
            
            private System.Data.DataColumn columnPersonalId;
            
            private System.Data.DataColumn columnTelNo;
            
            private System.Data.DataColumn columnMobilNo;
            
            private System.Data.DataColumn columnEmail;
            
            private System.Data.DataColumn columnCompanyName;
            
            private System.Data.DataColumn columnDescription;
            
            private System.Data.DataColumn columnCreated;
            
            private System.Data.DataColumn columnUpdated;
            
            private System.Data.DataColumn columnFromTime;
            
            private System.Data.DataColumn columnToTime;
            
            private System.Data.DataColumn columnFirstName1;
            
            private System.Data.DataColumn columnLastName1;
            
            private System.Data.DataColumn columnTelNo1;
            
            private System.Data.DataColumn columnMobilNo1;

            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public event EventInfoRowChangeEventHandler EventInfoRowChanging;
            
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public event EventInfoRowChangeEventHandler EventInfoRowChanged;
            
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public event EventInfoRowChangeEventHandler EventInfoRowDeleting;
            
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public event EventInfoRowChangeEventHandler EventInfoRowDeleted;

            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public EventInfoDataTable()
            {
                this.TableName = "EventInfo";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            internal EventInfoDataTable(global::System.Data.DataTable table)
            {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive))
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString()))
                {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace))
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            protected EventInfoDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context)
            {
                this.InitVars();
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn LastNameColumn
            {
                get
                {
                    return this.columnLastName;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn UserIdColumn
            {
                get
                {
                    return this.columnUserId;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn NameColumn
            {
                get
                {
                    return this.columnName;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn EventIdColumn
            {
                get
                {
                    return this.columnEventId;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn ProjectColumn
            {
                get
                {
                    return this.columnProject;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn FirstNameColumn
            {
                get
                {
                    return this.columnFirstName;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn PersonalIdColumn
            {
                get
                {
                    return this.columnPersonalId;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn TelNoColumn
            {
                get
                {
                    return this.columnTelNo;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn MobilNoColumn
            {
                get
                {
                    return this.columnMobilNo;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn EmailColumn
            {
                get
                {
                    return this.columnEmail;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn CompanyNameColumn
            {
                get
                {
                    return this.columnCompanyName;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn DescriptionColumn
            {
                get
                {
                    return this.columnDescription;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn CreatedColumn
            {
                get
                {
                    return this.columnCreated;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn UpdatedColumn
            {
                get
                {
                    return this.columnUpdated;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn FromTimeColumn
            {
                get
                {
                    return this.columnFromTime;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn ToTimeColumn
            {
                get
                {
                    return this.columnToTime;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn FirstName1Column
            {
                get
                {
                    return this.columnFirstName1;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn LastName1Column
            {
                get
                {
                    return this.columnLastName1;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn TelNo1Column
            {
                get
                {
                    return this.columnTelNo1;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataColumn MobilNo1Column
            {
                get
                {
                    return this.columnMobilNo1;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            [Browsable(false)]
            public int Count
            {
                get
                {
                    return this.Rows.Count;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public EventInfoRow this[int index]
            {
                get
                {
                    return ((EventInfoRow)(this.Rows[index]));
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void AddEventInfoRow(EventInfoRow row)
            {
                this.Rows.Add(row);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public EventInfoRow AddEventInfoRow(string LastName, int UserId, string Name, int EventId, string Project, string FirstName, string PersonalId, string TelNo, string MobilNo, string Email, string CompanyName, string Description, System.DateTime Created, System.DateTime Updated, System.DateTime FromTime, System.DateTime ToTime, string FirstName1, string LastName1, string TelNo1, string MobilNo1)
            {
                EventInfoRow rowEventInfoRow = ((EventInfoRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        LastName,
                        UserId,
                        Name,
                        EventId,
                        Project,
                        FirstName,
                        PersonalId,
                        TelNo,
                        MobilNo,
                        Email,
                        CompanyName,
                        Description,
                        Created,
                        Updated,
                        FromTime,
                        ToTime,
                        FirstName1,
                        LastName1,
                        TelNo1,
                        MobilNo1};
                rowEventInfoRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowEventInfoRow);
                return rowEventInfoRow;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public override DataTable Clone()
            {
              EventInfoDataTable cln = ((EventInfoDataTable)(base.Clone()));
              cln.InitVars();
              return cln;
            }

            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance()
            {
                return new EventInfoDataTable();
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            internal void InitVars()
            {
                this.columnLastName = base.Columns["LastName"];
                this.columnUserId = base.Columns["UserId"];
                this.columnName = base.Columns["Name"];
                this.columnEventId = base.Columns["EventId"];
                this.columnProject = base.Columns["Project"];
                this.columnFirstName = base.Columns["FirstName"];
                this.columnPersonalId = base.Columns["PersonalId"];
                this.columnTelNo = base.Columns["TelNo"];
                this.columnMobilNo = base.Columns["MobilNo"];
                this.columnEmail = base.Columns["Email"];
                this.columnCompanyName = base.Columns["CompanyName"];
                this.columnDescription = base.Columns["Description"];
                this.columnCreated = base.Columns["Created"];
                this.columnUpdated = base.Columns["Updated"];
                this.columnFromTime = base.Columns["FromTime"];
                this.columnToTime = base.Columns["ToTime"];
                this.columnFirstName1 = base.Columns["FirstName1"];
                this.columnLastName1 = base.Columns["LastName1"];
                this.columnTelNo1 = base.Columns["TelNo1"];
                this.columnMobilNo1 = base.Columns["MobilNo1"];
            }

            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            private void InitClass()
            {
                this.columnLastName = new System.Data.DataColumn("LastName", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastName);
                this.columnUserId = new System.Data.DataColumn("UserId", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserId);
                this.columnName = new System.Data.DataColumn("Name", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnEventId = new System.Data.DataColumn("EventId", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnEventId);
                this.columnProject = new System.Data.DataColumn("Project", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnProject);
                this.columnFirstName = new System.Data.DataColumn("FirstName", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnFirstName);
                this.columnPersonalId = new System.Data.DataColumn("PersonalId", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnPersonalId);
                this.columnTelNo = new System.Data.DataColumn("TelNo", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTelNo);
                this.columnMobilNo = new System.Data.DataColumn("MobilNo", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnMobilNo);
                this.columnEmail = new System.Data.DataColumn("Email", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmail);
                this.columnCompanyName = new System.Data.DataColumn("CompanyName", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCompanyName);
                this.columnDescription = new System.Data.DataColumn("Description", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                this.columnCreated = new System.Data.DataColumn("Created", typeof(global::System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnCreated);
                this.columnUpdated = new System.Data.DataColumn("Updated", typeof(global::System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnUpdated);
                this.columnFromTime = new System.Data.DataColumn("FromTime", typeof(global::System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnFromTime);
                this.columnToTime = new System.Data.DataColumn("ToTime", typeof(global::System.DateTime), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnToTime);
                this.columnFirstName1 = new System.Data.DataColumn("FirstName1", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnFirstName1);
                this.columnLastName1 = new System.Data.DataColumn("LastName1", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastName1);
                this.columnTelNo1 = new System.Data.DataColumn("TelNo1", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTelNo1);
                this.columnMobilNo1 = new System.Data.DataColumn("MobilNo1", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnMobilNo1);
                this.Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {
                                this.columnUserId}, false));
                this.columnLastName.MaxLength = 255;
                this.columnUserId.Unique = true;
                this.columnName.MaxLength = 255;
                this.columnProject.MaxLength = 255;
                this.columnFirstName.MaxLength = 255;
                this.columnPersonalId.MaxLength = 11;
                this.columnTelNo.MaxLength = 12;
                this.columnMobilNo.MaxLength = 12;
                this.columnEmail.MaxLength = 255;
                this.columnCompanyName.MaxLength = 255;
                this.columnDescription.MaxLength = 2147483647;
                this.columnFirstName1.MaxLength = 255;
                this.columnLastName1.MaxLength = 255;
                this.columnTelNo1.MaxLength = 12;
                this.columnMobilNo1.MaxLength = 12;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public EventInfoRow NewEventInfoRow()
            {
                return ((EventInfoRow)(this.NewRow()));
            }

            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder)
            {
                return new EventInfoRow(builder);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            protected override global::System.Type GetRowType()
            {
                return typeof(EventInfoRow);
            }

            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if ((this.EventInfoRowChanged != null))
                {
                    this.EventInfoRowChanged(this, new EventInfoRowChangeEvent(((EventInfoRow)(e.Row)), e.Action));
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if ((this.EventInfoRowChanging != null))
                {
                    this.EventInfoRowChanging(this, new EventInfoRowChangeEvent(((EventInfoRow)(e.Row)), e.Action));
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if ((this.EventInfoRowDeleted != null))
                {
                    this.EventInfoRowDeleted(this, new EventInfoRowChangeEvent(((EventInfoRow)(e.Row)), e.Action));
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if ((this.EventInfoRowDeleting != null))
                {
                    this.EventInfoRowDeleting(this, new EventInfoRowChangeEvent(((EventInfoRow)(e.Row)), e.Action));
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void RemoveEventInfoRow(EventInfoRow row)
            {
                this.Rows.Remove(row);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                dsEvent ds = new dsEvent();
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "EventInfoDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace))
                {
                    MemoryStream s1 = new MemoryStream();
                    MemoryStream s2 = new MemoryStream();
                    try
                    {
                        XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); )
                        {
                            schema = ((XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length))
                            {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); )
                                {
                                    ;
                                }
                                if ((s1.Position == s1.Length))
                                {
                                    return type;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if ((s1 != null))
                        {
                            s1.Close();
                        }
                        if ((s2 != null))
                        {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EventInfoRow : DataRow
        {
            private EventInfoDataTable tableEventInfo;
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            internal EventInfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb)
            {
                this.tableEventInfo = ((EventInfoDataTable)(this.Table));
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string LastName
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.LastNameColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'LastName\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.LastNameColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public int UserId
            {
                get
                {
                    try
                    {
                        return ((int)(this[this.tableEventInfo.UserIdColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'UserId\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.UserIdColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string Name
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.NameColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'Name\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.NameColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public int EventId
            {
                get
                {
                    try
                    {
                        return ((int)(this[this.tableEventInfo.EventIdColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'EventId\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.EventIdColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string Project
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.ProjectColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'Project\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.ProjectColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string FirstName
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.FirstNameColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'FirstName\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.FirstNameColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string PersonalId
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.PersonalIdColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'PersonalId\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.PersonalIdColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string TelNo
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.TelNoColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'TelNo\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.TelNoColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string MobilNo
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.MobilNoColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'MobilNo\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.MobilNoColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string Email
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.EmailColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'Email\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.EmailColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string CompanyName
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.CompanyNameColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'CompanyName\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.CompanyNameColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string Description
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.DescriptionColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'Description\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.DescriptionColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public System.DateTime Created
            {
                get
                {
                    try
                    {
                        return ((global::System.DateTime)(this[this.tableEventInfo.CreatedColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'Created\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.CreatedColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public System.DateTime Updated
            {
                get
                {
                    try
                    {
                        return ((global::System.DateTime)(this[this.tableEventInfo.UpdatedColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'Updated\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.UpdatedColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public System.DateTime FromTime
            {
                get
                {
                    try
                    {
                        return ((global::System.DateTime)(this[this.tableEventInfo.FromTimeColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'FromTime\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.FromTimeColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public System.DateTime ToTime
            {
                get
                {
                    try
                    {
                        return ((global::System.DateTime)(this[this.tableEventInfo.ToTimeColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'ToTime\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.ToTimeColumn] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string FirstName1
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.FirstName1Column]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'FirstName1\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.FirstName1Column] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string LastName1
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.LastName1Column]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'LastName1\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.LastName1Column] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string TelNo1
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.TelNo1Column]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'TelNo1\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.TelNo1Column] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public string MobilNo1
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableEventInfo.MobilNo1Column]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new System.Data.StrongTypingException("The value for column \'MobilNo1\' in table \'EventInfo\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableEventInfo.MobilNo1Column] = value;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsLastNameNull()
            {
                return this.IsNull(this.tableEventInfo.LastNameColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetLastNameNull()
            {
                this[this.tableEventInfo.LastNameColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsUserIdNull()
            {
                return this.IsNull(this.tableEventInfo.UserIdColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetUserIdNull()
            {
                this[this.tableEventInfo.UserIdColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsNameNull()
            {
                return this.IsNull(this.tableEventInfo.NameColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetNameNull()
            {
                this[this.tableEventInfo.NameColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsEventIdNull()
            {
                return this.IsNull(this.tableEventInfo.EventIdColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetEventIdNull()
            {
                this[this.tableEventInfo.EventIdColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsProjectNull()
            {
                return this.IsNull(this.tableEventInfo.ProjectColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetProjectNull()
            {
                this[this.tableEventInfo.ProjectColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsFirstNameNull()
            {
                return this.IsNull(this.tableEventInfo.FirstNameColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetFirstNameNull()
            {
                this[this.tableEventInfo.FirstNameColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsPersonalIdNull()
            {
                return this.IsNull(this.tableEventInfo.PersonalIdColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetPersonalIdNull()
            {
                this[this.tableEventInfo.PersonalIdColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsTelNoNull()
            {
                return this.IsNull(this.tableEventInfo.TelNoColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetTelNoNull()
            {
                this[this.tableEventInfo.TelNoColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsMobilNoNull()
            {
                return this.IsNull(this.tableEventInfo.MobilNoColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetMobilNoNull()
            {
                this[this.tableEventInfo.MobilNoColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsEmailNull()
            {
                return this.IsNull(this.tableEventInfo.EmailColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetEmailNull()
            {
                this[this.tableEventInfo.EmailColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsCompanyNameNull()
            {
                return this.IsNull(this.tableEventInfo.CompanyNameColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetCompanyNameNull()
            {
                this[this.tableEventInfo.CompanyNameColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsDescriptionNull()
            {
                return this.IsNull(this.tableEventInfo.DescriptionColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetDescriptionNull()
            {
                this[this.tableEventInfo.DescriptionColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsCreatedNull()
            {
                return this.IsNull(this.tableEventInfo.CreatedColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetCreatedNull()
            {
                this[this.tableEventInfo.CreatedColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsUpdatedNull()
            {
                return this.IsNull(this.tableEventInfo.UpdatedColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetUpdatedNull()
            {
                this[this.tableEventInfo.UpdatedColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsFromTimeNull()
            {
                return this.IsNull(this.tableEventInfo.FromTimeColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetFromTimeNull()
            {
                this[this.tableEventInfo.FromTimeColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsToTimeNull()
            {
                return this.IsNull(this.tableEventInfo.ToTimeColumn);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetToTimeNull()
            {
                this[this.tableEventInfo.ToTimeColumn] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsFirstName1Null()
            {
                return this.IsNull(this.tableEventInfo.FirstName1Column);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetFirstName1Null()
            {
                this[this.tableEventInfo.FirstName1Column] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsLastName1Null()
            {
                return this.IsNull(this.tableEventInfo.LastName1Column);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetLastName1Null()
            {
                this[this.tableEventInfo.LastName1Column] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsTelNo1Null()
            {
                return this.IsNull(this.tableEventInfo.TelNo1Column);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetTelNo1Null()
            {
                this[this.tableEventInfo.TelNo1Column] = System.Convert.DBNull;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public bool IsMobilNo1Null()
            {
                return this.IsNull(this.tableEventInfo.MobilNo1Column);
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public void SetMobilNo1Null()
            {
                this[this.tableEventInfo.MobilNo1Column] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class EventInfoRowChangeEvent : EventArgs
        {
            
            private EventInfoRow eventRow;
            
            private DataRowAction eventAction;
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public EventInfoRowChangeEvent(EventInfoRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public EventInfoRow Row
            {
                get
                {
                    return this.eventRow;
                }
            }
            
            [DebuggerNonUserCode()]
            [GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
            public DataRowAction Action
            {
                get
                {
                    return this.eventAction;
                }
            }
        }
        
        public delegate void EventInfoRowChangeEventHandler(object sender, EventInfoRowChangeEvent e);
    }
}

#pragma warning restore 1591
