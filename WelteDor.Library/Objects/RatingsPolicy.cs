/*
 * Stores one user's allow flags for each rating and checks them against a stored hash. ComputeHash
 * joins the username and the eight flags in a fixed order and hashes that text through
 * Common.Hash, passing SHA256 as the algorithm. IsHashValid recomputes the hash and compares it
 * with Hash. A caller that sets the flags and then stores ComputeHash() in Hash can later tell
 * whether those fields have changed. Id and TimeStamp are not part of the hash.
 */
using System;
using System.Text;
using WelteDor.Common;

namespace WelteDor.Library.Objects
{
    public class RatingsPolicy
    {
        #region Members
        protected int? id;
        protected string username;
        /// <summary>
        /// Nullable, so an unset flag can be told apart from false; any null flag makes ComputeHash
        /// return null.
        /// </summary>
        protected bool? allowEC, allowE, allow10P, allowT, allowM, allowAO, allowRP, allowUnknown;
        /// <summary>
        /// Expected to hold an earlier ComputeHash result; nothing in this class sets it
        /// automatically.
        /// </summary>
        protected string hash;
        protected DateTime? timeStamp;
        #endregion

        #region Properties
        public int? Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Username
        {
            get { return this.username; }
            set { this.username = value; }
        }

        public bool? AllowEC
        {
            get { return this.allowEC; }
            set { this.allowEC = value; }
        }

        public bool? AllowE
        {
            get { return this.allowE; }
            set { this.allowE = value; }
        }

        public bool? Allow10P
        {
            get { return this.allow10P; }
            set { this.allow10P = value; }
        }

        public bool? AllowT
        {
            get { return this.allowT; }
            set { this.allowT = value; }
        }

        public bool? AllowM
        {
            get { return this.allowM; }
            set { this.allowM = value; }
        }

        public bool? AllowAO
        {
            get { return this.allowAO; }
            set { this.allowAO = value; }
        }

        public bool? AllowRP
        {
            get { return this.allowRP; }
            set { this.allowRP = value; }
        }

        public bool? AllowUnknown
        {
            get { return this.allowUnknown; }
            set { this.allowUnknown = value; }
        }

        public DateTime? TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        public string Hash
        {
            get { return hash; }
            set { hash = value; }
        }
        #endregion

        /// <summary>
        /// Generates a RatingsPolicy hash
        /// </summary>
        /// <returns></returns>
        public string ComputeHash()
        {
            StringBuilder structure;

            // Every hashed field must be set; a single null among them skips hashing entirely.
            if (username != null && allowEC != null && allowE != null && allow10P != null &&
                allowT != null && allowM != null && allowAO != null && allowRP != null &&
                allowUnknown != null)
            {
                structure = new StringBuilder();

                // The order of these appends is part of the hash: reordering them makes every
                // stored hash fail IsHashValid. Each flag adds True or False, so user ann with
                // only AllowM false gives annTrueTrueTrueTrueFalseTrueTrueTrue.
                structure.Append(username);
                structure.Append(allowEC.Value.ToString());
                structure.Append(allowE.Value.ToString());
                structure.Append(allow10P.Value.ToString());
                structure.Append(allowT.Value.ToString());
                structure.Append(allowM.Value.ToString());
                structure.Append(allowAO.Value.ToString());
                structure.Append(allowRP.Value.ToString());
                structure.Append(allowUnknown.Value.ToString());

                return Common.Hash.ComputeHash(structure.ToString(), "SHA256", null);
            }

            // Callers get null, not an empty hash, when any hashed field is missing.
            return null;
        }

        /// <summary>
        /// Checks to make sure the hashes are the same
        /// </summary>
        /// <returns></returns>
        public bool IsHashValid()
        {
            if (hash != null)
            {
                // A null ComputeHash result never equals the non-null stored hash, so a policy
                // with missing fields fails validation.
                if (hash == ComputeHash())
                    return true;
            }

            return false;
        }
    }
}
