/*
 * Holds integer constants that name login result codes; by their names, 1 means success and 0
 * means unknown, and nothing here maps them to messages.
 */
namespace Assets.Scripts.Module.Login.Ui
{
    public class LoginErrorCode 
    {
        public const int ERR_GP_ERROR_UNKNOW = 0;
        public const int ERR_GP_LOGON_SUCCESS = 1;
        public const int ERR_GP_USER_NO_FIND = 2;
        public const int ERR_GP_USER_PASS_ERROR = 3;
        public const int ERR_GP_USER_VALIDATA = 4;
        public const int ERR_GP_USER_IP_LIMITED = 5;
        public const int ERR_GP_USER_EXIST = 6;
        public const int ERR_GP_PASS_LIMITED = 7;
        public const int ERR_GP_IP_NO_ORDER = 8;
        public const int ERR_GP_LIST_PART = 9;
        public const int ERR_GP_LIST_FINISH = 10;
        public const int ERR_GP_USER_LOGON = 11;
        public const int ERR_GP_USERNICK_EXIST = 12;
        public const int ERR_GP_USER_BAD = 13;
        public const int ERR_GP_IP_FULL = 14;
        public const int ERR_GP_LOCK_SUCCESS = 15;
        public const int ERR_GP_ACCOUNT_HAS_LOCK = 16;
        public const int ERR_GP_UNLOCK_SUCCESS = 17;
        public const int ERR_GP_NO_LOCK = 18;
        public const int ERR_GP_CODE_DISMATCH = 19;
        public const int ERR_GP_ACCOUNT_LOCKED = 20;
        public const int ERR_GP_MATHINE_LOCKED = 21;
        /// <summary>
        /// Numbering jumps from 21 to 30, so values 22 to 29 have no constant here.
        /// </summary>
        public const int ERR_GP_USER_NOT_EXIST = 30;
        public const int ERR_GP_USER_OVERDATE = 31;
        public const int ERR_GP_DATABASE_FUNC_ERROR = 32;
        public const int ERR_GP_DATABASE_RETURN_ERROR = 33;
    }
}
