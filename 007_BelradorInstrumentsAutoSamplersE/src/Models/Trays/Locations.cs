using Belrador.Instruments.AutoSamplers.E7650.Controllers;
using System;
using System.Diagnostics;
using System.Linq;

namespace Belrador.Instruments.AutoSamplers.E7650.Models.Trays
{
    /// <summary>
    /// Checks whether the robot arm is at a named position, by comparing the controller's current
    /// axis counts with the loaded position list.
    /// </summary>
    public class Locations
    {
        private E7650Controller _E7650Controller;

        public Locations(E7650Controller controller)
        {
            _E7650Controller = controller;
        }

        /// <summary>
        /// check for floating C positions C1-C9
        /// </summary>
        public bool IsC
        {
            get
            {
                // If the fixed C positions are turned off, this returns false even when the arm is
                // standing on one of them.
                if (!_E7650Controller.Configuration.IsFixedCEnabled) return false;
                if (IsC1) return true;
                if (IsC2) return true;
                if (IsC3) return true;
                if (IsC4) return true;
                if (IsC5) return true;
                if (IsC6) return true;
                if (IsC7) return true;
                if (IsC8) return true;
                if (IsC9) return true;
                return false;
            }
        }

        /// <summary>
        /// check for C1 position
        /// </summary>
        public bool IsC1
        {
            get { return IsPosition("C1"); }
        }

        /// <summary>
        /// check for C2 position
        /// </summary>
        public bool IsC2
        {
            get { return IsPosition("C2"); }
        }

        /// <summary>
        /// check for C3 position
        /// </summary>
        public bool IsC3
        {
            get { return IsPosition("C3"); }
        }

        /// <summary>
        /// check for C4 position
        /// </summary>
        public bool IsC4
        {
            get { return IsPosition("C4");}
        }

        /// <summary>
        /// check for C5 position
        /// </summary>
        public bool IsC5
        {
            get { return IsPosition("C5"); }
        }

        /// <summary>
        /// check for C6 position
        /// </summary>
        public bool IsC6
        {
            get { return IsPosition("C6"); }
        }

        /// <summary>
        /// check for C7 position
        /// </summary>
        public bool IsC7
        {
            get { return IsPosition("C7"); }
        }

        /// <summary>
        /// check for C8 position
        /// </summary>
        public bool IsC8
        {
            get { return IsPosition("C8"); }
        }

        /// <summary>
        /// check for C9 position
        /// </summary>
        public bool IsC9
        {
            get { return IsPosition("C9"); }
        }

        /// <summary>
        /// check for floating D positions D1-D9
        /// </summary>
        public bool IsD
        {
            get
            {
                // If the fixed D positions are turned off, this returns false even when the arm is
                // standing on one of them.
                if (!_E7650Controller.Configuration.IsFixedDEnabled) return false;
                if (IsD1) return true;
                if (IsD2) return true;
                if (IsD3) return true;
                if (IsD4) return true;
                if (IsD5) return true;
                if (IsD6) return true;
                if (IsD7) return true;
                if (IsD8) return true;
                if (IsD9) return true;
                return false;
            }
        }

        /// <summary>
        /// check for D1 position
        /// </summary>
        public bool IsD1
        {
            get { return IsPosition("D1"); }
        }

        /// <summary>
        /// check for D2 position
        /// </summary>
        public bool IsD2
        {
            get { return IsPosition("D2"); }
        }

        /// <summary>
        /// check for D3 position
        /// </summary>
        public bool IsD3
        {
            get { return IsPosition("D3"); }
        }

        /// <summary>
        /// check for D4 position
        /// </summary>
        public bool IsD4
        {
            get { return IsPosition("D4"); }
        }

        /// <summary>
        /// check for D5 position
        /// </summary>
        public bool IsD5
        {
            get { return IsPosition("D5"); }
        }

        /// <summary>
        /// check for D6 position
        /// </summary>
        public bool IsD6
        {
            get { return IsPosition("D6"); }
        }

        /// <summary>
        /// check for D7 position
        /// </summary>
        public bool IsD7
        {
            get { return IsPosition("D7"); }
        }

        /// <summary>
        /// check for D8 position
        /// </summary>
        public bool IsD8
        {
            get { return IsPosition("D8"); }
        }

        /// <summary>
        /// check for D9 position
        /// </summary>
        public bool IsD9
        {
            get { return IsPosition("D9"); }
        }

        /// <summary>
        /// check for floating F positions F1-F5
        /// </summary>
        public bool IsF
        {
            get
            {
                // There is no enable flag for F, so these positions are always checked.
                if (IsF1) return true;
                if (IsF2) return true;
                if (IsF3) return true;
                if (IsF4) return true;
                if (IsF5) return true;
                return false;
            }
        }

        /// <summary>
        /// check for F1 position
        /// </summary>
        public bool IsF1
        {
            // F1 is checked as the home window around the origin, not looked up by name.
            get { return IsHome; }
        }

        /// <summary>
        /// check for F2 position
        /// </summary>
        public bool IsF2
        {
            get { return IsPosition("F2"); }
        }

        /// <summary>
        /// check for F3 position
        /// </summary>
        public bool IsF3
        {
            get { return IsPosition("F3"); }
        }

        /// <summary>
        /// check for F4 position
        /// </summary>
        public bool IsF4
        {
            get { return IsPosition("F4"); }
        }

        /// <summary>
        /// check for F5 position
        /// </summary>
        public bool IsF5
        {
            get { return IsPosition("F5"); }
        }

        /// <summary>
        /// check for home position, which is also the F1 position, if it exists
        /// </summary>
        public bool IsHome
        {
            get
            {
                //home is x and y both within -30 to 30 counts
                if((XPosition >= -30) && (XPosition <= 30))
                {
                    if ((YPosition >= -30) && (YPosition <= 30))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// check for O1 oven position
        /// </summary>
        public bool IsO1
        {
            get { return IsPosition("O1"); }
        }

        /// <summary>
        /// check for O2 position
        /// </summary>
        public bool IsO2
        {
            get { return IsPosition("O2"); }
        }

        /// <summary>
        /// check for O3 position
        /// </summary>
        public bool IsO3
        {
            get { return IsPosition("O3"); }
        }

        #region Private

        /// <summary>
        /// current position of x axis on robot
        /// </summary>
        private int XPosition
        {
            get { return _E7650Controller.XPosition; }
        }

        /// <summary>
        /// current position of y axis on robot
        /// </summary>
        private int YPosition
        {
            get { return _E7650Controller.YPosition; }
        }

        #endregion Private

        /// <summary>
        /// checks whether the current positiion matches the named position
        /// method converts inches to counts, compares current position to requested position
        /// </summary>
        /// <param name="positionName"></param>
        /// <returns></returns>
        public bool IsPosition(string positionName)
        {
            Position selectedPosition = null;
            int positionOffset;
            int positionOffsetPlus;
            
            // An empty list means no position can match, so this returns false.
            if (_E7650Controller.Positions.Count() == 0)
            {
                return false;
            }
            else
            {
                // An unknown name returns false and does not throw.
                if (!_E7650Controller.Positions.Contains(positionName))
                {
                    return false;
                }

                //positions were added in defining the tray
                try
                {   
                    // Single throws if two entries share this name. That case is caught below and
                    // treated as not at the position.
                    selectedPosition = _E7650Controller.Positions.Single(q => q.Name == positionName);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e.Message);
                    Debug.WriteLine(e.StackTrace);
                    return false;
                }



                //get position from relative in inches to counts
                int xInCounts = Convert.ToInt32((selectedPosition.Point.X) * 4000);
                int yInCounts = Convert.ToInt32((selectedPosition.Point.Y) * 4000);
                positionOffset = 10;
                // For D9 and F1 the tolerance is 20 counts, twice the usual 10.
                positionOffsetPlus = positionOffset + 10;

                //the getPositions command is instantaneous while the robot is in motion so
                //additional buffer built into checking applicable values
                //this value is multiplied by 2 for D9 and F1 locations

                if (positionName == "D9" || positionName == "F1")
                {
                    // Both axes must be within tolerance; a match on one axis only does not count.
                    if (Math.Abs(XPosition - xInCounts) <= positionOffsetPlus && Math.Abs(YPosition - yInCounts) <= positionOffsetPlus)
                    {
                        return true;
                    }
                }
                else
                {
                    //return whether x and y axis values are within the positionOffset counts of the named location
                    if ((Math.Abs(XPosition - xInCounts) <= positionOffset) && (Math.Abs(YPosition - yInCounts) <= positionOffset))
                    {
                        return true;
                    }
                }



                return false;
            }
        }
    }
}
