/*
 * Keeps the client's list of users at a desk, plus the seat arithmetic around it. Entries are
 * added with AddUser or merged with UpdateUser, found by user ID or by seat, and visited with
 * Foreach. Seat numbers are rotated between server numbering and a local numbering in which the
 * client's own seat becomes 0. Both conversions need DeskPeople and MyChairNO set first.
 */
namespace Assets.Scripts
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UserDataTable
    {
        public int DeskNo = -1;
        public List<UserInfoStruct> Users = new List<UserInfoStruct>();         //用户列表
        public int DeskPeople;
        public int MyChairNO = -1;                                              //自己的加密椅子号

        public void Foreach(ForeachProcess f)
        {
            // A nulled list only logs an error; the callback is never invoked.
            if (Users == null) 
            {
                Debug.LogError("user list is destroyed!!");
                return;
            }
            for (int i = 0; i < Users.Count; i++)
            {
                UserInfoStruct user = Users[i];
                f(user);
            }
        }

        public void DestroySelf()
        {
            Users.Clear();
        }

        public UserInfoStruct GetUserByDeskStation(int station)
        {
            List<UserInfoStruct> users = new List<UserInfoStruct>();
            for (int i = 0; i < this.Users.Count; i++)
            {
                UserInfoStruct item = this.Users[i];
                if (item.bDeskStation == station)
                {
                    users.Add(item);
                }
            }
            // If no one is on this seat the result is null. If exactly one user is there, that
            // user is returned whatever their state.
            if (users.Count < 1)
            {
                return null;
            }
            if (users.Count == 1)
            {
                return users[0];
            }
            // With several users on one seat, the first in state 0x15, 3 or 2 wins; failing that,
            // the first in state 20; otherwise null. For example, users in states 20 and 3 on the
            // same seat return the one in state 3.
            for (int j = 0; j < users.Count; j++)
            {
                UserInfoStruct struct3 = users[j];
                if (((struct3.bUserState == 0x15) || (struct3.bUserState == 3)) || (struct3.bUserState == 2))
                {
                    return struct3;
                }
            }
            for (int k = 0; k < users.Count; k++)
            {
                UserInfoStruct struct4 = users[k];
                if (struct4.bUserState == 20)
                {
                    return struct4;
                }
            }
            return null;
        }

        //椅子号转换为加密椅子号（含有椅子号个数在内的一个信息，运算后会使得自己椅子号为0）
        public int ChairNOToNewCoordinate(int station)
        {
            // Adding DeskPeople before subtracting keeps the dividend non-negative for seats 0 to
            // DeskPeople-1, since C# % keeps the dividend's sign. With DeskPeople 4 and MyChairNO
            // 2, seat 2 gives 0, seat 3 gives 1, and seat 1 gives (1+4-2)%4 = 3. A DeskPeople of 0
            // throws DivideByZeroException.
            return ((station + DeskPeople) - MyChairNO) % DeskPeople;
        }

        //加密椅子号（index）转换为椅子号
        public int stationToChairNO(int index)
        {
            // This is the inverse of ChairNOToNewCoordinate. With DeskPeople 4 and MyChairNO 2,
            // local index 3 gives (3+2)%4 = 1, returning seat 1.
            return (index + MyChairNO) % DeskPeople;
        }

        public UserInfoStruct GetUserByUserID(int UserID)       //根据玩家ID得到用户信息
        {
            // Returns the first user with a matching ID, or null when none matches.
            int index = Users.FindIndex(delegate(UserInfoStruct user)
            {
                if (user.dwUserID == UserID)
                {
                    return true;
                }
                return false;
            });
            if (index == -1)
            {
                return null;
            }
            return Users[index];
        }

        public UserInfoStruct AddUser(UserInfoStruct user)
        {
            // There is no duplicate check. Adding an ID already present leaves two entries, and
            // every ID lookup then sees only the first.
            Users.Add(user);
            return user;
        }

        public void UpdateUser(UserInfoStruct user)             //已经存在则更新，不存在则添加
        {
            // A known ID is replaced in place and keeps its list position. An unknown ID gives -1
            // and is appended instead.
            int index = FindUserIndex(user.dwUserID);
            if ((index >= 0) && (index < Users.Count))
            {
                Users[index] = user;
            }
            else
            {
                AddUser(user);
            }
        }

        public int FindUserIndex(int UserID)
        {
            // Returns the first matching position, or -1 when no user has this ID.
            return Users.FindIndex(delegate(UserInfoStruct user)
            {
                if (user.dwUserID != UserID)
                {
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// Same effect as DestroySelf: it empties the list but leaves DeskNo, DeskPeople and
        /// MyChairNO unchanged.
        /// </summary>
        public void Clear()
        {
            Users.Clear();
        }
        //遍历用户信息
        public delegate void ForeachProcess(UserInfoStruct User);
    }
}
