/*
 * Holds one record of eleven values: four strings, four doubles, two floats and a ZombieType, each
 * behind a property that reads or writes its field with no checks.
 */
namespace VellaDor.Database.Google
{
    using System;
	using UnityEngine;
    using VellaDor.Zombie.Model;

    /// <summary>
    /// Serializable so Unity can store it as an element of the Zombie asset's dataArray.
    /// </summary>
    [System.Serializable()]
    public class ZombieRawData
    {

        /// <summary>
        /// Unity loads saved values into these private fields by name, so renaming a field drops
        /// its stored data; property names such as HP can change without that effect.
        /// </summary>
        [SerializeField()]
        private string codename;

        [SerializeField()]
        private string description;

        /// <summary>
        /// hp and upgradehp are doubles with no range check, so zero or negative hit points are
        /// stored as given.
        /// </summary>
        [SerializeField()]
        private double hp;

        /// <summary>
        /// Unity stores ZombieType by its number, so renumbering its members changes what existing
        /// records load as.
        /// </summary>
        [SerializeField()]
        private ZombieType zombietype;

        /// <summary>
        /// speed and size are floats, unlike the double fields; nothing bounds them, so a size of
        /// zero is kept.
        /// </summary>
        [SerializeField()]
        private float speed;

        [SerializeField()]
        private float size;

        [SerializeField()]
        private double upgradehp;
        
        /// <summary>
        /// The two reward fields are doubles, independent of each other and of hp.
        /// </summary>
        [SerializeField()]
        private double gasreward;

        [SerializeField()]
        private double upgradegasreward;

        [SerializeField()]
        private string displayname;

        [SerializeField()]
        private string iconimage;

        /// <summary>
        /// Returns the stored string as is; null for a record made with new and never filled, as
        /// with the other string properties.
        /// </summary>
        public string Codename
        {
            get
            {
                return this.codename;
            }
            set
            {
                this.codename = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public double HP
        {
            get
            {
                return this.hp;
            }
            set
            {
                this.hp = value;
            }
        }

        public ZombieType ZOMBIETYPE
        {
            get
            {
                return this.zombietype;
            }
            set
            {
                this.zombietype = value;
            }
        }

        public float Speed
        {
            get
            {
                return this.speed;
            }
            set
            {
                this.speed = value;
            }
        }

        public float Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }

        public double Upgradehp
        {
            get
            {
                return this.upgradehp;
            }
            set
            {
                this.upgradehp = value;
            }
        }

        public double Gasreward
        {
            get
            {
                return this.gasreward;
            }
            set
            {
                this.gasreward = value;
            }
        }

        public double Upgradegasreward
        {
            get
            {
                return this.upgradegasreward;
            }
            set
            {
                this.upgradegasreward = value;
            }
        }

        public string Displayname
        {
            get
            {
                return this.displayname;
            }
            set
            {
                this.displayname = value;
            }
        }

        public string Iconimage
        {
            get
            {
                return this.iconimage;
            }
            set
            {
                this.iconimage = value;
            }
        }
    }
}
