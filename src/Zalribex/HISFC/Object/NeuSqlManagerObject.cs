/*
 * Holds a record's descriptive strings (type, module, input, output and a validity flag) plus the
 * spell and WB lookup codes that ISpell requires, on top of NeuObject. Each property stores and
 * returns its field unchecked, so null or empty values pass through unchanged.
 */
using System;
using Zalribex.NFC.Object;
using Zalribex.HISFC.Object.Base;

namespace Zalribex.HISFC.Object {
	internal class NeuSqlManagerObject : NeuObject, Zalribex.HISFC.Object.Base.ISpell {

        #region 域

        private string type;

        /// <summary>
        /// Backs SpellCode for ISpell, as wb_Code backs WBCode; neither is derived from other
        /// fields here.
        /// </summary>
        private string spell_Code;

        private string modual;

        private string input;

        private string output;

        /// <summary>
        /// Validity is kept as text rather than a bool, so callers must agree on its values;
        /// nothing here parses or checks them.
        /// </summary>
        private string isvalid;

        private string wb_Code;
		#endregion

		#region 方法
        public string Type {
			get {
				return this.type;
			}
			set {
				this.type = value;
			}
		}
        public string Modual {
			get {
				return this.modual;
			}
			set {
				this.modual = value;
			}
		}
        public string Input {
			get {
				return this.input;
			}
			set {
				this.input = value;
			}
		}
        public string Output {
			get {
				return this.output;
			}
			set {
				this.output = value;
			}
		}
        public string IsValid {
			get {
				return this.isvalid;
			}
			set {
				this.isvalid = value;
			}
		}

        /// <summary>
        /// 克隆结果类
        /// </summary>
        /// <returns></returns>
        public new NeuSqlManagerObject Clone()
        {
            // The base class does the copying; the as cast gives null rather than throwing if that
            // copy is not a NeuSqlManagerObject.
            return base.Clone() as NeuSqlManagerObject;
        }
        #endregion

        #region ISpell Members

        /// <summary>
        /// 拼音码
        /// </summary>
        public string SpellCode
        {
            get
            {
                return spell_Code;
            }
            set
            {
                spell_Code = value;
            }
        }

        /// <summary>
        /// 自定义码
        /// </summary>
        public string UserCode
        {
            get { throw new Exception("The method or operation is not implemented."); }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// 五笔码
        /// </summary>
        public string WBCode
        {
            get
            {
                return wb_Code;
            }
            set
            {
                wb_Code = value;
            }
        }

        #endregion
    }
}
