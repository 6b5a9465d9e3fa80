/*
 * Carries a nonzero result code from the native bridge together with the name of the API call that
 * returned it, and turns the code into a bracketed Polish message. PosBridge throws it whenever a
 * wrapper call returns anything but zero; its Dispose skips NOINIT.
 */
using System;

namespace PosBridgeProxy
{
    class PosBridgeException : Exception
    {
        private string APIProcedure;

        public PosBridgeException(uint error_code, string APIProcedure)
        {
            this.APIProcedure = APIProcedure;
            // Only codes listed in FN_RES are mapped. An unlisted code, such as 5 or 6, leaves
            // fn_res at UNSPECIFIED.
            if (Enum.IsDefined(typeof(FN_RES), (int)error_code))
                fn_res = (FN_RES)(int)error_code;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this is the value kept for
        /// unknown codes.
        /// </summary>
        private FN_RES fn_res = FN_RES.UNSPECIFIED;

        public FN_RES GetErrorCode
        { get { return fn_res; } }

        public string GetAPIProcedure
        { get { return APIProcedure; } }

        public override string Message
        {
            get
            {
                switch (fn_res)
                {
                    case FN_RES.TIMEOUT:
                        return string.Format("[{0}] {1}", APIProcedure, "Nastąpił timeout wywołania");
                    case FN_RES.POS_BROKEN_DATA:
                        return string.Format("[{0}] {1}", APIProcedure, "Nieprawidłowe dane odesłane przzez terminal POS");
                    case FN_RES.POS_BINDED:
                        return string.Format("[{0}] {1}", APIProcedure, "Terminal wywłaszczony przez innego hosta");
                    case FN_RES.INCORRECT_PARAMS:
                        return string.Format("[{0}] {1}", APIProcedure, "Nieprawidłowe parametry przekazane do funkcji");
                    case FN_RES.RESOURCES_ERROR:
                        return string.Format("[{0}] {1}", APIProcedure, "Błąd dostępu do zasobów systemowych");
                    case FN_RES.ERROR:
                        return string.Format("[{0}] {1}", APIProcedure, "Ogólny błąd wywołania");
                    case FN_RES.NOINIT:
                        return string.Format("[{0}] {1}", APIProcedure, "biblioteka niezainicjowana");
                    case FN_RES.UNSPECIFIED:
                        return string.Format("[{0}] {1}", APIProcedure, "Błąd niezdefiniowany");
                    // Reached only when fn_res is OK (code 0). Unlike the other cases, this
                    // message has no procedure name.
                    default:
                        return "Nieznany błąd";

                }
            }
        }

        public enum FN_RES
        {
            OK = 0,
            TIMEOUT = 1,
            POS_BROKEN_DATA = 2,
            POS_BINDED = 3,
            INCORRECT_PARAMS = 4,
            RESOURCES_ERROR = 8,
            ERROR = 9,
            NOINIT = 10,
            /// <summary>
            /// A sentinel value for codes that are not in this list, not a code the native side
            /// returns.
            /// </summary>
            UNSPECIFIED = -1
        }
    }
}
