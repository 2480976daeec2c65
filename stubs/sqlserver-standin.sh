#!/bin/bash
# Starts a stand-in for SQL Server (it is not SQL Server: SqlServerStandIn/Program.cs says what it
# does and does not do) with a local MIT Kerberos realm for the Windows (Integrated Security) login.
# Everything lives in a temp folder: the KDC (krb5kdc on a loopback port), its database, the
# config (KRB5_CONFIG, KRB5_KDC_PROFILE), the user's keytab and ticket (KRB5CCNAME) and the
# stand-in's databases (SQLSTANDIN_DATA). Needs Debian's krb5-kdc, krb5-admin-server (kadmin.local),
# krb5-user, libgssapi-krb5-2 and the dotnet SDK.
#
#   source stubs/sqlserver-standin.sh    # exports SQLSTANDIN_PORT, SQLSTANDIN_DATA, SQLSTANDIN_DIR,
#                                        # KRB5_CONFIG, KRB5_KDC_PROFILE, KRB5CCNAME
#   BuildDB localhost,$SQLSTANDIN_PORT ...
#   sqlserver_standin_stop               # stops the stand-in and the KDC, removes the temp folder

if [[ "${BASH_SOURCE[0]}" == "$0" ]]; then
	echo "Use: source ${BASH_SOURCE[0]}" >&2
	exit 2
fi

_sqlstandin_free_port () {
	local p
	for p in $(shuf -i 20000-60000 -n 100); do
		if ! (exec 3<>"/dev/tcp/127.0.0.1/$p") 2>/dev/null; then echo "$p"; return 0; fi
	done
	return 1
}

_sqlstandin_wait () {  # waits up to 60 s for file $1 to hold text $2 (while process $3 runs)
	local i
	for i in $(seq 600); do
		grep -q "$2" "$1" 2>/dev/null && return 0
		[[ -z "${3:-}" ]] || kill -0 "$3" 2>/dev/null || break
		sleep 0.1
	done
	echo "sqlserver-standin: '$2' not seen in $1" >&2
	cat "$1" >&2
	return 1
}

_sqlstandin_start () {
	local here dir realm user kdcport port
	here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
	dir="$(mktemp -d /tmp/sqlstandin.XXXXXX)" || return 1
	realm=STANDIN.LOCAL
	user="$(id -un)"
	kdcport="$(_sqlstandin_free_port)" && port="${SQLSTANDIN_PORT:-$(_sqlstandin_free_port)}" || return 1
	export SQLSTANDIN_DIR="$dir" SQLSTANDIN_PORT="$port" SQLSTANDIN_DATA="$dir/data"
	export KRB5_CONFIG="$dir/krb5.conf" KRB5_KDC_PROFILE="$dir/kdc.conf" KRB5CCNAME="FILE:$dir/ccache"
	cat > "$KRB5_CONFIG" <<-CONF
		[libdefaults]
		 default_realm = $realm
		 dns_lookup_kdc = false
		 dns_lookup_realm = false
		 dns_canonicalize_hostname = false
		 rdns = false
		 udp_preference_limit = 1
		[realms]
		 $realm = {
		  kdc = 127.0.0.1:$kdcport
		 }
		[domain_realm]
		 localhost = $realm
	CONF
	cat > "$KRB5_KDC_PROFILE" <<-CONF
		[kdcdefaults]
		 kdc_listen = 127.0.0.1:$kdcport
		 kdc_tcp_listen = 127.0.0.1:$kdcport
		[realms]
		 $realm = {
		  database_name = $dir/principal
		  key_stash_file = $dir/stash
		  acl_file = $dir/kadm5.acl
		 }
		[logging]
		 kdc = FILE:$dir/kdc.log
	CONF
	# The service principal is the SPN that SqlClient asks for with server localhost,<port>.
	kdb5_util create -s -r "$realm" -P "$(head -c 24 /dev/urandom | base64)" > "$dir/setup.log" 2>&1 &&
	kadmin.local -r "$realm" -q "addprinc -randkey $user" >> "$dir/setup.log" 2>&1 &&
	kadmin.local -r "$realm" -q "addprinc -randkey MSSQLSvc/localhost:$port" >> "$dir/setup.log" 2>&1 &&
	kadmin.local -r "$realm" -q "ktadd -k $dir/user.keytab $user" >> "$dir/setup.log" 2>&1 &&
	krb5kdc -P "$dir/kdc.pid" >> "$dir/setup.log" 2>&1 &&
	_sqlstandin_wait "$dir/kdc.log" "commencing operation" &&
	kinit -k -t "$dir/user.keytab" "$user@$realm" >> "$dir/setup.log" 2>&1 &&
	dotnet build "$here/SqlServerStandIn" -nologo -v q >> "$dir/setup.log" 2>&1 || {
		echo "sqlserver-standin: setup failed, see $dir/setup.log:" >&2; tail -20 "$dir/setup.log" >&2; return 1; }
	mkdir "$SQLSTANDIN_DATA"
	dotnet "$here/SqlServerStandIn/bin/Debug/net10.0/SqlServerStandIn.dll" "$port" "$SQLSTANDIN_DATA" \
		< /dev/null > "$dir/standin.log" 2>&1 &
	echo $! > "$dir/standin.pid"
	_sqlstandin_wait "$dir/standin.log" "listening" "$(cat "$dir/standin.pid")" || return 1
	echo "SQL Server stand-in on localhost,$port (data in $SQLSTANDIN_DATA)"
}

sqlserver_standin_stop () {
	[[ -n "${SQLSTANDIN_DIR:-}" ]] || return 0
	local f
	for f in "$SQLSTANDIN_DIR/standin.pid" "$SQLSTANDIN_DIR/kdc.pid"; do
		[[ -f "$f" ]] && kill "$(cat "$f")" 2>/dev/null
	done
	rm -rf "$SQLSTANDIN_DIR"
	unset SQLSTANDIN_DIR SQLSTANDIN_PORT SQLSTANDIN_DATA KRB5_CONFIG KRB5_KDC_PROFILE KRB5CCNAME
}

_sqlstandin_start || { sqlserver_standin_stop; false; }
